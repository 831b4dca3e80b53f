/*
 * Holds static summon data. lineUpData maps an int key to lists of lottery lineups and starts
 * empty. LotteryDetailList maps lottery box IDs to web view URL templates whose {0} part is left
 * for the caller to fill. The URL table is built by the static constructor the first time
 * LotteryDetailList is touched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Summon
{
    public static class DataSummon
    {
        public static Dictionary<int, List<DataLotteryLineupList.DataLotteryLineup>> lineUpData = new Dictionary<int, List<DataLotteryLineupList.DataLotteryLineup>>();
    }
    public static class LotteryDetailList
    {
        
        //뽑기 관련 웹뷰 URL
        public static Dictionary<int, string> detailURL;

        static LotteryDetailList()
        {
            // The dictionary must exist before Init, which only clears and fills it.
            detailURL = new Dictionary<int, string>();
            Init();
        }

        /// <summary>
        /// Clears before adding because Dictionary.Add throws on a key already present, so calling
        /// Init again rebuilds the table.
        /// </summary>
        public static void Init() 
        {
            // 상세정보 URL 입력
            detailURL.Clear();
            // Boxes 201 through 221 map to the page with the matching last number; 209, 217 and
            // 220 have no entry, so lookups for them find nothing.
            detailURL.Add(201, "http://game-portal.example/webview/{0}/article/brand/1/");
            detailURL.Add(202, "http://game-portal.example/webview/{0}/article/brand/2/");
            detailURL.Add(203, "http://game-portal.example/webview/{0}/article/brand/3/");
            detailURL.Add(204, "http://game-portal.example/webview/{0}/article/brand/4/");
            detailURL.Add(205, "http://game-portal.example/webview/{0}/article/brand/5/");
            detailURL.Add(206, "http://game-portal.example/webview/{0}/article/brand/6/");
            detailURL.Add(207, "http://game-portal.example/webview/{0}/article/brand/7/");
            detailURL.Add(208, "http://game-portal.example/webview/{0}/article/brand/8/");
            detailURL.Add(210, "http://game-portal.example/webview/{0}/article/brand/10/");
            detailURL.Add(211, "http://game-portal.example/webview/{0}/article/brand/11/");
            detailURL.Add(212, "http://game-portal.example/webview/{0}/article/brand/12/");
            detailURL.Add(213, "http://game-portal.example/webview/{0}/article/brand/13/");
            detailURL.Add(214, "http://game-portal.example/webview/{0}/article/brand/14/");
            detailURL.Add(215, "http://game-portal.example/webview/{0}/article/brand/15/");
            detailURL.Add(216, "http://game-portal.example/webview/{0}/article/brand/16/");
            detailURL.Add(218, "http://game-portal.example/webview/{0}/article/brand/18/");
            detailURL.Add(219, "http://game-portal.example/webview/{0}/article/brand/19/");
            detailURL.Add(221, "http://game-portal.example/webview/{0}/article/brand/21/");
        }
    }
}
