/*
 * Rebuilds the equipment list for one equipment type on "EquipmentList.Init". The message value
 * must name a type; the old entries are destroyed, and one prefab is created per owned item of
 * that type. Each prefab is sent its member equipment id as "EquipmentList.UpdateEqpt", the
 * message EqptController listens for. The grid under listRoot is then repositioned, which
 * "EquipmentList.Reposition" can also trigger on its own.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIGrid))]
public class EqptListController : MessageBehaviour {
	public GameObject prefabEqpt;
	public GameObject listRoot;
	
	private MessageRegisterHelper msgRegHelper;	
	
	//==============================================
	protected override void OnAwake() {
		msgRegHelper = new MessageRegisterHelper(Messenger);
		msgRegHelper.register(new Listener("EquipmentList.Init", gameObject, "msgInit"));
		msgRegHelper.register(new Listener("EquipmentList.Reposition", gameObject, "msgReposition"));
	}
	
	private void OnDestroy()
	{
		msgRegHelper.unregisterAll();
	}
	
	//==============================================
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	private IEnumerator clear() {
		foreach(Transform child in listRoot.transform) {
			Destroy(child.gameObject);
		}
      	// Destroy only takes effect at the end of the frame, so the short wait keeps the old
      	// children out of the new layout.
      	yield return new WaitForSeconds(0.01f);
	}
	
	private IEnumerator msgInit(Message msg) {
		// the player's equipment fetched again names a layout ("Selling"), not a list type: the list stays
		if (!System.Enum.IsDefined(typeof(CommTypes.EnumEqptType), msg.MessageValue)) {
			yield break;
		}
		
		yield return StartCoroutine(clear());
		
		if(prefabEqpt!=null && listRoot!=null) {
			
			CommTypes.EnumEqptType eqptType = (CommTypes.EnumEqptType)System.Enum.Parse(
				typeof(CommTypes.EnumEqptType), msg.MessageValue);
			
			DataMemberEqptAll.MemberEqptBase memberEqpt = null;
			GameObject eqptGameObj = null;
			
			for(int i =0; i < CommData.memberEqptAll.getEqptCount(eqptType); i++) {
				
				memberEqpt = CommData.memberEqptAll.getEqpt(eqptType, i);
				
				// Null entries are skipped, so the list can hold fewer rows than the count.
				if(memberEqpt!=null) {
					eqptGameObj = UITools.createPrefab(prefabEqpt, listRoot.transform);
					Messenger.SendToListeners( 	new Message("EquipmentList.UpdateEqpt", 
				                           			memberEqpt.member_equipment_id) 
				                         	, eqptGameObj);
				}
			}
		
			msgReposition(null);
			
		}
		
		yield break;
	}
	
	private void msgReposition(Message msg) {
		if(listRoot!=null) {
			UIGrid listGrid = listRoot.GetComponent<UIGrid>();
			if(listGrid!=null) { 
				listGrid.Reposition();
			}
		}
	}
	
	private void createDebugList() {
		
	}
}
