/*
 * Keeps a filter icon and a sort label in step with filter-and-sort status messages. It registers
 * for status updates while enabled and announces once, on Start, that it is ready. Each update's
 * filter and sort names become a sprite name and a localized label text.
 */
using UnityEngine;

public class BtnFilterAndSortHandler : MonoBehaviour{
	public UISprite spriteFilter;
	public UILabel labelSort;
	protected MessageRegisterHelper msgRegHelper;
	protected string filterName = string.Empty;
	protected string sortName = string.Empty;
	
	protected virtual void OnEnable(){
		if(msgRegHelper == null){
			msgRegHelper = new MessageRegisterHelper(null);
		}
		msgRegHelper.register(new Listener(
			"DialogFilterAndSort.UpdateStatusLabel", gameObject, new Listener.Callback(HdrUpdateStatusLabel)));
	}

	void OnDisable(){
		// Drops every listener registered in OnEnable, so enable and disable cycles never stack
		// duplicate registrations.
		msgRegHelper.unregisterAll();
	}
	
	void Start(){
		Ready();
	}
	
	void Update(){
	}

	protected virtual void Ready(){
		MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.ButtonStatusIsReady", string.Empty),null);
	}

	protected void HdrUpdateStatusLabel(Message msg){
		ObjectMessage tmpMsg = (ObjectMessage)msg;
		DialogFilterAndSortHandler.DataInit data = (DialogFilterAndSortHandler.DataInit)tmpMsg.obj;
		DisplayStatus(data.filterFieldName, data.sortFieldName);
	}

	private void DisplayStatus(string filterName, string sortName){
		if(spriteFilter != null){
			string tempStr = string.Empty;
			if(filterName == "None"){
				tempStr = string.Format("ico_element_{0}", "all");
			}
			else{
				// Enum.Parse throws ArgumentException for a name that is not an ElementType
				// member; a member whose value is 3 gives ico_element_3.
				Constants.ElementType type = (Constants.ElementType)System.Enum.Parse(typeof(Constants.ElementType), filterName) ;
				tempStr = string.Format("ico_element_{0}", (int)type);
			}
			spriteFilter.spriteName = tempStr;
		}
		if(labelSort != null){
			labelSort.text = Localization.instance.Get(string.Format("sort_label_{0}", sortName));
			labelSort.color = new Color(0.2f,1,0.76862746f);
		}
	}
}
