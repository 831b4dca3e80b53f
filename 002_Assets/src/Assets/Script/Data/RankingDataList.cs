/*
 * Caches one ranking list per content type in PlayerPrefs, with a TickCount timestamp. The
 * constructor restores the cache only while it is newer than interval, and otherwise clears the
 * fields. CheckTime tells the caller when a new fetch is due and stamps the current time. SetData
 * then copies the server response that LocalStorage has stored into the fields and into this
 * type's cache keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Velnelix.ServerAccess;

public class RankingDataList
{
    /// <summary>
    /// Five minutes in milliseconds (300000), compared against differences between
    /// Environment.TickCount values.
    /// </summary>
    public int interval = (5 * 60 * 1000);

    public int content_type;
    public List<RankData.Person> persons;
    public RankData.MyInfo my_info;
    /// <summary>
    /// Holds the tick count when the data was fetched; 0 means no data.
    /// </summary>
    private int last_update;

    // for WEEKLY ranking
    public string first_day = string.Empty;
    public string last_day = string.Empty;

    public RankingDataList(int type)
    {
        this.content_type = type;
        if (RestoreData() == false)
        {
            InitData();
        }
    }

    private bool RestoreData()
    {
        // TickCount counts milliseconds since system start and can wrap, so a negative difference
        // below is treated as stale.
        int tick_count = Environment.TickCount;
        string dataKeyStr = "RankingData_" + this.content_type;
        string chkTimeStr = "RankingChkTime_" + this.content_type;

        string strData = PlayerPrefs.GetString(dataKeyStr, string.Empty);
        last_update = StringExtension.ToInt(PlayerPrefs.GetString(chkTimeStr, "0"));
        // For example, saved at 1000000 and read at 1200000 gives a difference of 200000, below
        // 300000, so the cache is restored.
        if (last_update == 0 || (tick_count - last_update) > interval || (tick_count - last_update) < 0)
        {
            return false;
        }

        switch ((Ranking.RANKING_CONTENT_TYPE)content_type)
        {
            case Ranking.RANKING_CONTENT_TYPE.WEEK_PREV:
            case Ranking.RANKING_CONTENT_TYPE.WEEK_CURR:
                DataWeeklyRanking ranking = Newtonsoft.Json.JsonConvert.DeserializeObject<DataWeeklyRanking>(strData);
                if (ranking == null) return false;
                persons = ranking.item.persons;
                // Dashes become slashes, so a-b-c is shown as a/b/c.
                first_day = ranking.item.first_day.Replace('-', '/');
                last_day = ranking.item.last_day.Replace('-', '/');
                my_info = ranking.item.my_info;
                break;

            case Ranking.RANKING_CONTENT_TYPE.FRIEND:
            case Ranking.RANKING_CONTENT_TYPE.ALL:
                DataRanking ranking2 = Newtonsoft.Json.JsonConvert.DeserializeObject<DataRanking>(strData);
                if (ranking2 == null) return false; 
                persons = ranking2.items;
                first_day = string.Empty;
                last_day = string.Empty;
                my_info = null;
                break;

            // An unknown type is not restored, so the constructor clears the fields.
            default:
                return false;
        }

        return true;
    }

    private void InitData()
    {
        last_update = 0;
        persons = null;
        first_day = string.Empty;
        last_day = string.Empty;
        my_info = null;
    }

    /// <summary>
    /// Returns true, and stamps the current tick, when there is no data or the data is older than
    /// interval. SetData saves that stamp, so CheckTime has to run before SetData.
    /// </summary>
    public bool CheckTime()
    {
        int tick_count = Environment.TickCount;

        if (last_update == 0 || (tick_count - last_update) > interval)
        {
            last_update = tick_count;
            return true;
        }
        return false;
    }

    public void SetData()
    {
        switch ((Ranking.RANKING_CONTENT_TYPE)content_type)
        {
            case Ranking.RANKING_CONTENT_TYPE.WEEK_PREV:
            case Ranking.RANKING_CONTENT_TYPE.WEEK_CURR:
                // Reads the response that was last saved to LocalStorage, so the server request
                // has to have finished first.
                DataWeeklyRanking ranking = LocalStorage<DataWeeklyRanking>.LoadFromJson();
                persons = ranking.item.persons;
                first_day = ranking.item.first_day.Replace('-', '/');
                last_day = ranking.item.last_day.Replace('-', '/');
                my_info = ranking.item.my_info;
                // The raw JSON is copied under this type's key so RestoreData can deserialize it
                // later.
                string strData = PlayerPrefs.GetString(LocalStorage<DataWeeklyRanking>.StorageKey, string.Empty);
                PlayerPrefs.SetString("RankingData_" + content_type, strData);
                PlayerPrefs.SetString("RankingChkTime_" + content_type, last_update.ToString());
                break;

            case Ranking.RANKING_CONTENT_TYPE.FRIEND:
            case Ranking.RANKING_CONTENT_TYPE.ALL:
                DataRanking ranking2 = LocalStorage<DataRanking>.LoadFromJson();
                persons = ranking2.items;
                first_day = string.Empty;
                last_day = string.Empty;
                my_info = null;
                // In this branch the raw JSON is read through WinPlayerPrefsHelper rather than
                // PlayerPrefs.
                string strData2 = WinPlayerPrefsHelper.getString(LocalStorage<DataRanking>.StorageKey);
                PlayerPrefs.SetInt("RankingChkTime_" + content_type, last_update);
                PlayerPrefs.SetString("RankingData_" + content_type, strData2);
                PlayerPrefs.SetString("RankingChkTime_" + content_type, last_update.ToString());
                break;

            default:
                break;
        }
    }
}
