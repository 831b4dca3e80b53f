using System.Collections.Generic;
namespace Velnelix.ServerResponse {
    /// <summary>
    /// ストーリー進行状況保存用データ
    /// </summary>
    public class DataStoryAllProcess : LocalStorage<DataStoryAllProcess>
    {
    	/// <summary>
    	/// 進行状況データ
    	/// </summary>
        public List<StoryProcress> items;

        /// <summary>
        /// Progress is matched to a scenario by these field names, so they must stay as they are.
        /// The class name is not part of the JSON.
        /// </summary>
        public class StoryProcress
        {
            /// <summary>
            /// ストーリー進行状況のミッションID
            /// </summary>
            public int current_mission_id; // DataScenario.mission_id と比較する

            /// <summary>
            /// ストーリー進行状況のエリアID
            /// </summary>
            public int area_id; // DataScenario.area_id と比較する

            /// <summary>
            /// ストーリークリアフラグ
            /// </summary>
            public int on_story_clear; // 0:未クリア（進行中）又は1:再生可能

            /// <summary>
            /// 進行中のステージID
            /// </summary>
            public int stage_id; // DataScenario.stage_id と比較する
        }
    }
}
