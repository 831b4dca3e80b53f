/*
 * Marks a party icon with its position (order) and the unit data placed on it. A click becomes a
 * "Party.Editor.OnClickPartyUnitIcon" message carrying the icon's GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(PartyIconHandler))]
public class MQPartyUnitIconHandler : MessageBehaviour
{
    DataUnitBase dataItem;
    
    public int order { get; set; }

    #region MonoBehaviour

    protected void OnClick() 
	{
        Messenger.SendToListeners(new ObjectMessage("Party.Editor.OnClickPartyUnitIcon", gameObject));
	}

    public DataUnitBase getUnitData() {
        return dataItem;
    }
    public void setUnitData(DataUnitBase data)
    {
        dataItem = data;
    }
    #endregion
}
