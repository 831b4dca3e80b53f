/*
 * Picks a detail process for the inspector-set type on Awake, binds it to the UI under this
 * transform, and forwards unit-select and protect-hide messages to it.
 */
using UnityEngine;

public class UnitDetailHandler : MessageBehaviour {

	public enum DetailType{
		Selected = 0,
		Summon = 1,
		Collection = 2,
		SummonLineUp = 3,
	}
	public DetailType type;

	private IProcess process;


	protected override void OnAwake ( ){
		// An unlisted type yields null here, and the next line then throws.
		process = UnitDetailProcess.Selector.GenerateProcess(type);
		process.InitReference(transform);

		Messenger.RegisterListener(new Listener(process.MessageString, gameObject, "UnitSelect"));
        Messenger.RegisterListener(new Listener("UnitList.DetailProtectHide", gameObject, "HideProtect"));

    }

    protected virtual void OnDestroy(){
        // Removes by the same process message name used at registration.
        Messenger.RemoveListener(process.MessageString, gameObject);
        Messenger.RemoveListener("UnitList.DetailProtectHide", gameObject);
    }

    void HideProtect ( ) {
        process.ProtectButtonState = false;
    }

    private void UnitSelect(ObjectMessage msg){
        DataUnitBase unit = (DataUnitBase)msg.obj;
        process.UnitSelect(unit);
    }
}
