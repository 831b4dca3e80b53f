/*
 * Builds a help list on request. On a HelpList.Init message carrying a HelpDataList, it clones one
 * row prefab per entry under listRoot and passes each row its entry through an init message. It
 * then lays the rows out with the UIGrid on listRoot, if there is one. The listener is dropped
 * when the object is destroyed.
 */
using UnityEngine;

public class HelpListController : MessageBehaviour {

	public GameObject prefabOneHelp ;
	public GameObject listRoot;
	
	MessageRegisterHelper msgRegHelper;
	
	// Use this for initialization
	protected override void OnAwake () {
		msgRegHelper = new MessageRegisterHelper (Messenger);
		msgRegHelper.register (new Listener ("HelpList.Init", this.gameObject, "init"));
	}
	
	void OnDestroy(){
		msgRegHelper.unregisterAll();
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void init(ObjectMessage objMsg){
		HelpDataList dataset = (HelpDataList)objMsg.obj;
		GameObject tmp_obj =null;
		Vector3 tmp_pos = Vector3.zero;
		Vector3 tmp_scale = Vector3.zero;
		
		foreach (HelpData Data in dataset.dataList) {
			tmp_obj =(GameObject)Instantiate(prefabOneHelp) as GameObject;
			
			if(tmp_obj != null){
				tmp_pos = tmp_obj.transform.localPosition;
				tmp_scale = tmp_obj.transform.localScale;
				// Reparenting keeps the world position, so the prefab's own local position and
				// scale are saved before the move and restored after it.
				tmp_obj.transform.parent = listRoot.transform;
				tmp_obj.transform.localPosition = tmp_pos;
				tmp_obj.transform.localScale = tmp_scale;
				// Hands the entry to the row's own init handler, such as OneHelpController.
				tmp_obj.SendMessage("init", new ObjectMessage("HelpList.Init",Data));
			}
		}
		
		doGridReposition ();
	}
	
	private void doGridReposition()
	{
		UIGrid uiGrid = listRoot.GetComponent<UIGrid>();
		
		if (uiGrid != null) {
			uiGrid.Reposition();
		}
	}
}
