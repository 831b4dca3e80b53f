/*
 * Remembers, for each member id, when that member was last recorded as a friend supporter, and
 * persists the whole dictionary as JSON in PlayerPrefs. The static constructor loads the saved
 * JSON on first use. Each Add stamps local DateTime.Now and rewrites the stored string without
 * calling PlayerPrefs.Save.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;


public static class DataFriendSupporterTime
{
    private const string FRIEND_SUPPORTER_TIME = "data_friend_supporter_record_time"; 

    private static Dictionary<string, DateTime> _data; 
    
    static DataFriendSupporterTime()
    {
        _data = new Dictionary<string, DateTime>();
        string d = PlayerPrefs.GetString(FRIEND_SUPPORTER_TIME, string.Empty); 
        if (!string.IsNullOrEmpty(d))
        {
            // An empty or missing stored string keeps the new empty dictionary.
            _data = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(d); 
        }
    }

    public static Dictionary<string, DateTime> Data
    {
        get
        {
            return _data; 
        }
    }

    public static void Add(string member_id)
    {
        if (_data.ContainsKey(member_id))
        {
            // Overwriting keeps a single entry per member, holding only the latest time.
            _data[member_id] = DateTime.Now; 
        }
        else
        {
            _data.Add(member_id, DateTime.Now); 
        }
        string d = JsonConvert.SerializeObject(_data);
        PlayerPrefs.SetString(FRIEND_SUPPORTER_TIME, d); 
    }

}
