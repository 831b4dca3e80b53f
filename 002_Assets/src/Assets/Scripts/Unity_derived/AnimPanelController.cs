using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 合成・進化の演出パネル表示コントローラの基底
/// </summary>
public class AnimPanelController : MonoBehaviour
{
    /// <summary>
    /// ユニット表示アイコン設定用データセット
    /// </summary>
    public class DataSetUnitIcon
    {
        public string baseId = string.Empty;                       // ベースユニットID
        public string newId = string.Empty;                        // 進化後のユニットID
        public List<string> listMaterialId = new List<string>();   // 素材ユニットIDリスト
    }

    public AnimGroupHandler animGroupHandler = null;
    // 演出グループ番号の基準（素材ユニット数を足した番号のグループを再生する）
    public int groupNoMaterialBase = 100;
    // ベースユニットのアイコン
    public UnitIconHandler baseUnitIcon = null;
    // 素材ユニットのアイコン
    public List<UnitIconHandler> materialUnitIcons = new List<UnitIconHandler>();
    // ユニットの大きい画像（UITextureと同じオブジェクト）
    public UnitImageLoader charaLargeIcon = null;

    protected MessageRegisterHelper msgRegHelper;

    #region MonoBehaviour

    protected virtual void Awake()
    {
        msgRegHelper = new MessageRegisterHelper();
        AddListeners();
    }

    protected virtual void OnDestroy()
    {
        msgRegHelper.unregisterAll();
    }

    #endregion

    /// <summary>
    /// メッセージの登録
    /// </summary>
    protected virtual void AddListeners()
    {
    }

    /// <summary>
    /// リセットメッセージから（アイコンを全て隠す）
    /// </summary>
    protected virtual void hdrReset(Message msg)
    {
        if (baseUnitIcon != null)
        {
            baseUnitIcon.gameObject.SetActive(false);
        }
        foreach (UnitIconHandler icon in materialUnitIcons)
        {
            icon.gameObject.SetActive(false);
        }
        if (charaLargeIcon != null)
        {
            charaLargeIcon.GetComponent<UITexture>().mainTexture = null;
        }
    }

    /// <summary>
    /// 初期化メッセージから（最初の演出グループの状態にする）
    /// </summary>
    protected virtual void hdrInit(Message msg)
    {
        animGroupHandler.PlayInit();
    }

    /// <summary>
    /// 演出再生メッセージから（初期化したグループから再生する）
    /// </summary>
    protected virtual void hdrPlay(Message msg)
    {
        animGroupHandler.replay = true;
    }

    /// <summary>
    /// ベースユニットと素材ユニットのアイコンを設定する
    /// </summary>
    protected void SetUnitIcon(DataSetUnitIcon data)
    {
        if (baseUnitIcon != null && !string.IsNullOrEmpty(data.baseId))
        {
            baseUnitIcon.gameObject.SetActive(true);
            StartCoroutine(baseUnitIcon.setUnitIcon(data.baseId));
        }

        for (int i = 0; i < materialUnitIcons.Count; i++)
        {
            UnitIconHandler icon = materialUnitIcons[i];
            bool isUsed = i < data.listMaterialId.Count;
            icon.gameObject.SetActive(isUsed);
            if (isUsed)
            {
                StartCoroutine(icon.setUnitIcon(data.listMaterialId[i]));
            }
        }
    }

    /// <summary>
    /// ユニットの大きい画像を設定する
    /// </summary>
    protected void SetCharaLargeIcon(string unitId)
    {
        if (charaLargeIcon != null && !string.IsNullOrEmpty(unitId))
        {
            StartCoroutine(LoadCharaLargeIcon(unitId));
        }
    }

    private System.Collections.IEnumerator LoadCharaLargeIcon(string unitId)
    {
        charaLargeIcon.iconType = UnitImageLoader.Size.Large;
        yield return StartCoroutine(charaLargeIcon.downloadImage(unitId));
        charaLargeIcon.GetComponent<UITexture>().mainTexture = charaLargeIcon.texture;
    }
}
