/*
 * Switches the slot's buttons by whether the received object message carries equipment. A null
 * object shows only the equip button; anything else hides it and shows the unequip and change
 * buttons and the attribute background.
 */
using UnityEngine;

public class EqptPosStatusController : ObjMsgOptionListener
{
    public GameObject btnEquipGameObj;
    public GameObject btnUnequipGameObj;
    public GameObject btnChangeGameObj;
    public GameObject attributeBackgroundGameObj;

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    void Start()
    {
    }

    void Update()
    {

    }

    protected override void onReceiveMsg(ObjectMessage msg)
    {
        // All four objects must be assigned; each is set in both branches, so nothing from a
        // previous message lingers.
        if (msg.obj == null)
        {
            // when no equipment is attached yet
            btnEquipGameObj.SetActive(true);
            btnUnequipGameObj.SetActive(false);
            btnChangeGameObj.SetActive(false);
            attributeBackgroundGameObj.SetActive(false);
        }
        else
        {
            // when an equipment is attached
            btnEquipGameObj.SetActive(false);
            btnUnequipGameObj.SetActive(true);
            btnChangeGameObj.SetActive(true);
            attributeBackgroundGameObj.SetActive(true);
        }
    }
}
