namespace Mall
{
    /// <summary>
    /// 魔晶石ショップの商品（Commodity のプロパティ名・ShoppingBase の派生クラス名と同じ）
    /// </summary>
    public enum ShopType
    {
        ExtendUnitCapacity,
        ExtendFriendCapacity,
        PvpTicketRecovery,
        StaminaRecovery,
        ExtendAccessoryCapacity,
        ExtendArmorCapacity,
        ExtendWeaponCapacity,
    }
}
