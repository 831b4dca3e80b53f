public static class CommCtrl
{
	public static readonly DataMemberMeController memberMe = new DataMemberMeController ();

	public static readonly CacheUnitController cacheUnit = new CacheUnitController ();

	public static readonly DataUnitListController unitList = new DataUnitListController ();

	public static readonly MasterUnitFriendlyController masterUnitFriendly = new MasterUnitFriendlyController ();

	public static readonly DataMemberEqptAllController memberEqptAll = new DataMemberEqptAllController ();
}
