/*
 * Button that shows itself only when given a unit id. On click it sends that cached unit, with
 * unit and skill levels set to their maxima, to the summon line-up, followed by a message to
 * display its profile.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class BtnSummonUnitDetailHandler : MessageBehaviour
{
    private string unitId = string.Empty;


	public BtnSummonUnitDetailHandler() : base()
	{
	}

    private void OnClick()
    {
        if (string.IsNullOrEmpty(unitId) == false)
        {
            // The indexer throws if the id is not in CachedUnits.
            DataUnitList.DataUnitItem unitData = CommData.CachedUnits[unitId];
            unitData.unit_level = unitData.max_unit_level;
            unitData.skill_level = unitData.skill_max_level;
            Messenger.SendToListeners(new ObjectMessage(MsgPathUnitList.SummonLineUp, unitData), null);
            Messenger.SendToListeners(new Message(MsgPathUnitList.SummonLineUpDisplayProfile, "true"), null);
        }
    }

    public void SetUnitId(string unit_id)
    {
        unitId = unit_id;

        if (string.IsNullOrEmpty(unitId) == false)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
