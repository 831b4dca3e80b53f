/*
 * Extension methods that turn a skill type or leader-skill type string into its display name. A
 * null or empty string gives the localized skill_name_nothing text. Otherwise the list is read
 * from CommData on first use, cached in a static field, and searched by key, and the result is
 * null when the item, its info table or the key is missing.
 */
using Constants;
namespace Constants{
    /// <summary>
    /// スキルタイプ or リーダースキルタイプを名称に変換する拡張クラス
    /// </summary>
    internal static class TakeOverExtension
    {

        /// <summary>
        /// Once assigned, neither cache is read from CommData again, so later changes to the lists
        /// there are not seen.
        /// </summary>
        private static DataLeaderSkillLabelInfoList leaderskill;
        private static DataSkillList data = null;
        /// <summary>
        /// スキルタイプから名称を返す
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToSkillName(this string value)
        {
            string result = null;
            if(string.IsNullOrEmpty(value)) {
                value = "nothing";
                result = Localization.instance.Get("skill_name_nothing");
            }else{
                if (data==null){
                    data = CommData.SkillList;
                }
                // All three checks must pass; otherwise the result stays null and no exception is
                // raised.
                if(data.item!=null && data.item.info != null && data.item.info.ContainsKey(value)){
                    result = data.item.info[value].name;
                }
            }
            return result;
        }

        /// <summary>
        /// リーダースキルタイプから名称を返す
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToLeaderSkillName(this string value)
        {
            string result = null;
            if(string.IsNullOrEmpty(value)) {
                value = "nothing";
                result = Localization.instance.Get("skill_name_nothing");
            }else{
                if (leaderskill==null){
                    leaderskill = CommData.LeaderSkillLabelInfoList;
                }
                if(leaderskill.item != null && leaderskill.item.info!=null && leaderskill.item.info.ContainsKey(value)){
                    result = leaderskill.item.info[value].name;
                }
            }
            return result;
        }
    }
}
