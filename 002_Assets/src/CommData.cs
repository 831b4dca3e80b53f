/*
 * Keeps the client's game data in static fields that screens read through properties. Most
 * properties load their object from LocalStorage JSON on the first read and then return the cached
 * instance. CachedUnits, CachedEvoUnits and ScenarioProgress instead parse JSON strings stored in
 * PlayerPrefs, and fall back to empty dictionaries. The Clear, Reset and Reload methods drop a
 * cache so that the next read, or the method itself, loads it from storage again. Setters only
 * swap the object held in memory and write nothing back to storage.
 */
using UnityEngine;
using System.Collections.Generic;
using Velnelix.ServerResponse;
using Pelsaza.Battle;
using Velnelix.Settings;
using Newtonsoft.Json;

public class CommData {
    protected static FilterAndSortLoader _filterAndSortLoader;
    protected static SupporterFilterAndSortLoader _supporterFilterAndSortLoader;
    /// <summary>
    /// Created on the first read; every later read returns that same instance.
    /// </summary>
    public static FilterAndSortLoader filterAndSortLoader {
        get {
            if(_filterAndSortLoader == null) {
                _filterAndSortLoader = new FilterAndSortLoader();
            }
            return _filterAndSortLoader;
        }
    }
    public static SupporterFilterAndSortLoader supporterFilterAndSortLoader {
        get {
            if(_supporterFilterAndSortLoader == null) {
                _supporterFilterAndSortLoader = new SupporterFilterAndSortLoader();
            }
            return _supporterFilterAndSortLoader;
        }
    }
    private static Dictionary<string, DataUnitList.DataUnitItem> _CachedUnits = null;
    /// <summary>
    /// Reads the JSON saved under the master units PlayerPrefs key. If that JSON is missing or
    /// deserializes to null, an empty dictionary is cached instead, so callers never get null and
    /// lookups simply miss.
    /// </summary>
    public static Dictionary<string, DataUnitList.DataUnitItem> CachedUnits {
        get {
            if(_CachedUnits == null) {
                string jsonString = PlayerPrefs.GetString("velnelix_playerprefs_key_master_units_cache", string.Empty);
                _CachedUnits = JsonConvert.DeserializeObject<Dictionary<string, DataUnitList.DataUnitItem>>(jsonString);

                if(_CachedUnits == null)
                    _CachedUnits = new Dictionary<string, DataUnitList.DataUnitItem>();
            }

            return _CachedUnits;
        }
    }

    private static Dictionary<string, DataUnitList.DataUnitItem> _CachedEvoUnits = null;
    /// <summary>
    /// Works like CachedUnits but uses its own PlayerPrefs key and its own cache.
    /// </summary>
    public static Dictionary<string, DataUnitList.DataUnitItem> CachedEvoUnits {
        get {
            if(_CachedEvoUnits == null) {
                string jsonString = PlayerPrefs.GetString("velnelix_playerprefs_key_evo_units_cache", string.Empty);
                _CachedEvoUnits = JsonConvert.DeserializeObject<Dictionary<string, DataUnitList.DataUnitItem>>(jsonString);

                if(_CachedEvoUnits == null)
                    _CachedEvoUnits = new Dictionary<string, DataUnitList.DataUnitItem>();
            }

            return _CachedEvoUnits;
        }
    }

    private static DataMasterUnitFriendly _MasterUnitFriendly = null;
    /// <summary>
    /// init runs only when the load returns an object. A null result is not cached, so the next
    /// read tries the load again.
    /// </summary>
    public static DataMasterUnitFriendly MasterUnitFriendly {
        get {
            if(_MasterUnitFriendly == null) {
                _MasterUnitFriendly = LocalStorage<DataMasterUnitFriendly>.LoadFromJson();
                if(_MasterUnitFriendly != null) {
                    _MasterUnitFriendly.init();
                }
            }
            return _MasterUnitFriendly;
        }
        // Assigning null makes the next read load from local storage again.
        set {
            _MasterUnitFriendly = value;
        }
    }

    // アセットバンドルリストを管理するクラス
    private static DataAssetBundleList _AssetBundleList = null;
    public static DataAssetBundleList AssetBundleList {
        get {
            if(_AssetBundleList == null) {
                _AssetBundleList = LocalStorage<DataAssetBundleList>.LoadFromJson();
            }
            return _AssetBundleList;
        }
    }
    /// <summary>
    /// Drops the cached list and reads it back through the getter, so the caller gets a list
    /// freshly loaded from storage.
    /// </summary>
    public static DataAssetBundleList ReloadAssetBundleList() {
        _AssetBundleList = null;
        return AssetBundleList;
    }
    /// <summary>
    /// These three are plain fields with no lazy load, so they stay null until other code assigns
    /// them.
    /// </summary>
    public static DataMissionStart MissionStart;	// ミッションカード選択画面のマスター情報

    public static DataBattlePvp BattlePVP;	// 戦闘開始時(リクエスト前)点にPvpランキング情報を格納します

    public static DataUnitList UnitList;		// ユニット詳細表示のマスター情報

    private static DataMemberMe _MemberMe;	// プレイヤー情報
    /// <summary>
    /// After this call, the next MemberMe read loads from local storage again.
    /// </summary>
    public static void ClearMemberMe() { // キャッシュクリア
        _MemberMe = null;
    }
    public static DataMemberMe MemberMe {
        get {
            if(_MemberMe == null) {
                _MemberMe = LocalStorage<DataMemberMe>.LoadFromJson();
            }
            return _MemberMe;
        }
    }
    // 名誉マスタ
    private static DataMasterHonorList _HonorList;
    public static void ClearHonorList() {
        _HonorList = null;
    }
    /// <summary>
    /// init runs once, right after the load and before the list is first returned. A value assigned
    /// through the setter is used as is, without init.
    /// </summary>
    public static DataMasterHonorList HonorList {
        get {
            if(_HonorList == null) {
                _HonorList = LocalStorage<DataMasterHonorList>.LoadFromJson();
                _HonorList.init();
            }
            return _HonorList;
        }
        set {
            _HonorList = value;
        }
    }
    private static DataRegister _Register;	// 新規登録情報
    public static DataRegister Register {
        get {
            if(_Register == null) {
                _Register = LocalStorage<DataRegister>.LoadFromJson();
            }
            return _Register;
        }
        set {						// 新規登録画面でのユーザー名に設定する為
            _Register = value;
        }
    }
    private static DataLogin _Login;		// ログイン情報
    public static DataLogin Login {
        get {
            if(_Login == null) {
                _Login = LocalStorage<DataLogin>.LoadFromJson();
            }
            return _Login;
        }
    }
    /// <summary>
    /// Loads again right away instead of only clearing the field, so the newer stored login
    /// replaces the cached copy at once.
    /// </summary>
    public static void ReloadLoginData() { // ログイン画面→チュートリアル処理中に定期起動処理が走り
        _Login = LocalStorage<DataLogin>.LoadFromJson(); // そのLoginが再度来るとキャッシュされた古いデータが参照される
    }
    // 装備アイテムリストのクリア
    public static DataMemberEqptAll ResetEqptAll() {
        // Clears the cache and reads it back through memberEqptAll, so the caller gets the
        // equipment list reloaded from storage.
        _dataMemberEqptAll = null;
        return memberEqptAll;
    }

    // 全装備アイテムリスト
    private static DataMemberEqptAll _dataMemberEqptAll = null;
    public static DataMemberEqptAll memberEqptAll {
        get {
            if(_dataMemberEqptAll == null) {
                _dataMemberEqptAll = LocalStorage<DataMemberEqptAll>.LoadFromJson();
            }
            return _dataMemberEqptAll;
        }
    }

    // 装備アイテム定義リスト
    private static DataEquipmentList _eqptList = null;
    /// <summary>
    /// ElemTools looks up equipment codes through this list. init runs only when the list is loaded
    /// here, not when one is assigned through the setter.
    /// </summary>
    public static DataEquipmentList eqptList {
        get {
            if(_eqptList == null) {
                _eqptList = LocalStorage<DataEquipmentList>.LoadFromJson();
                _eqptList.init();
            }
            return _eqptList;
        }
        set {
            _eqptList = value;
        }
    }

    // 装備ページ表示用ユーザーデータ
    private static DataMyProfileShow _myProfileShow = null;
    private static object myProfileShowLockObj = new object();
    /// <summary>
    /// The null check and the load both happen inside the lock, so threads that read at the same
    /// time for the first time load only once.
    /// </summary>
    public static DataMyProfileShow myProfileShow {
        get {
            lock(myProfileShowLockObj) {
                if(_myProfileShow == null) {
                    _myProfileShow = LocalStorage<DataMyProfileShow>.LoadFromJson();
                }
                return _myProfileShow;
            }
        }

        set {
            _myProfileShow = value;
        }
    }
    //シナリオ進行状況の取得
    static Dictionary<string,Dictionary<string,int>> _ScenarioProgress = null;
    /// <summary>
    /// Parses the PlayerPrefs value under ScenarioKey into an outer map of string keys to inner
    /// maps of string to int. If nothing is parsed, an empty map is used. Changes made to the map
    /// stay in memory only.
    /// </summary>
    public static Dictionary<string, Dictionary<string, int>> ScenarioProgress {
        get {
            if(_ScenarioProgress == null){

                _ScenarioProgress = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, int>>>(PlayerPrefs.GetString("ScenarioKey"));
                if(_ScenarioProgress == null)
                    _ScenarioProgress = new Dictionary<string, Dictionary<string, int>>();
            }
            return _ScenarioProgress;
        }
        set {
            _ScenarioProgress = value;
        }
    }

    private static DataSkillList _SkillList;	// スキルリスト
    public static DataSkillList SkillList {
        get {
            if(_SkillList == null) {
                _SkillList = LocalStorage<DataSkillList>.LoadFromJson();
            }
            return _SkillList;
        }
        set {
            _SkillList = value;
        }
    }

    private static DataLeaderSkillLabelInfoList _LeaderSkillLabelInfoList; // リーダースキル表示用マスター
    public static DataLeaderSkillLabelInfoList LeaderSkillLabelInfoList {
        get {
            if(_LeaderSkillLabelInfoList == null)
                _LeaderSkillLabelInfoList = LocalStorage<DataLeaderSkillLabelInfoList>.LoadFromJson();
            return _LeaderSkillLabelInfoList;
        }
        set {
            _LeaderSkillLabelInfoList = value;
        }
    }

    private static Dictionary<string, Effect> _EffectList = null;
    /// <summary>
    /// Only the item dictionary of the loaded DataEffectList is cached; the wrapper object is not
    /// kept.
    /// </summary>
    public static Dictionary<string, Effect> EffectList {
        get {
            if(_EffectList == null) {
                DataEffectList masterEffectList	= LocalStorage<DataEffectList>.LoadFromJson();
                _EffectList = masterEffectList.item;
            }
            return _EffectList;
        }
    }

    private static DataQuest _Quest; // クエスト情報
    public static DataQuest Quest {
        get {
            if(_Quest == null) {
                _Quest = LocalStorage<DataQuest>.LoadFromJson();
            }
            return _Quest;
        }
        set {
            _Quest = value;
        }
    }

    private static DataStoryAllProcess _storyProcess;
    /// <summary>
    /// After this call, the next StoryProcess read loads from local storage again.
    /// </summary>
    public static void ClearStoryProcess() { // キャッシュクリア
        _storyProcess = null;
    }
    public static DataStoryAllProcess StoryProcess {
        get {
            if(_storyProcess == null) {
                _storyProcess = LocalStorage<DataStoryAllProcess>.LoadFromJson();
            }
            return _storyProcess;
        }
        set {
            _storyProcess = value;
        }
    }

    /// <summary>
    /// Auto-property with no storage fallback, so it stays null until something sets it.
    /// </summary>
    public static DataLotteryList Lottery { get; set; }

    private static DataFriendList _FriendList;	// フレンド情報
    /// <summary>
    /// Friend data and friend requests are cached separately; each one loads from local storage
    /// only while its own field is null.
    /// </summary>
    public static DataFriendList FriendList {
        get {
            if(_FriendList == null) {
                _FriendList = LocalStorage<DataFriendList>.LoadFromJson();
            }
            return _FriendList;
        }
        set {
            _FriendList = value;
        }
    }

    private static DataFriendWaitingPersons _FriendWaitingList; // フレンド申請リスト
    public static DataFriendWaitingPersons FriendWaitingList {
        get {
            if(_FriendWaitingList == null) {
                _FriendWaitingList = LocalStorage<DataFriendWaitingPersons>.LoadFromJson();
            }
            return _FriendWaitingList;
        }
        set {
            _FriendWaitingList = value;
        }
    }
}
