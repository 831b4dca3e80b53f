namespace ObmeRio.Register {
    /// <summary>
    /// 登録フローの間で受け渡すデータ
    /// </summary>
    public static class RegisterData {
        /// <summary>
        /// 初回召喚するユニット
        /// </summary>
        public static DataUnitList.DataUnitItem firstUnit;
        /// <summary>
        /// 初期パーティ
        /// </summary>
        public static DataMemberParty memberParty;
    }
}
