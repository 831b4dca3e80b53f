/*
 * Warms UnitIconRuntimePool with the icons of the current party before the common scene loads. The
 * party slot comes from member data stored on the device, and each member_unit_id is looked up in
 * CommData.UnitList; ids that are not found are skipped with a warning.
 */
using UnityEngine;

#pragma warning disable 618
namespace GALVOVAN.ViewUnitList
{
	public class UnitListPreloader : MessageBehaviour
	{


		public UnitListPreloader ()
		{
		}


		public void PrepareToEnterGame ()
		{
			preloadPartyUnit ();
			// The icon requests go out first, and then the scene loads asynchronously.
			Application.LoadLevelAsync ("sc_common");
		}
	
		
		private void preloadPartyUnit ()
		{
			Debug.Log ("preload units!");

			DataMemberMe dataMe = LocalStorage<DataMemberMe>.LoadFromJson ();

			// party_slot is a string; int.Parse throws if it is not an integer.
			DataMemberParty.Item currParty = DataMemberPartyList.GetParty (int.Parse (dataMe.item.party_slot));
			
			string[] partyUnitIds = currParty.GetPartyUnits ();
			
			foreach (string memberUnitId in partyUnitIds) {
				
				if (!CommData.UnitList.unitItems.ContainsKey (memberUnitId)) {
					Debug.LogWarning ("Missing unit data from CommData.UnitList.unitItems, member_unit_id: " + memberUnitId);
					continue;
				}
				
				
				string unitId = CommData.UnitList.unitItems [memberUnitId].unit_id;
				// With a null callback, the request only loads the icon into the pool.
				UnitIconRuntimePool.GetUnitIcon (unitId, null);
				
			}
		}
		
	}
}
