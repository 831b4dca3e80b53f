/*
 * Shows the summoning effect for a drawn set of units, then hands over to the unit detail display.
 * CreateGachaEffectControl instantiates the effect prefab and stores the units, lottery and finish
 * callback. Start picks one of six effect prefabs by unit count and exchange_item_type, parents it
 * here, sets any GachaIslandControl crystals by rarity and starts unitDetill's image coroutine. A
 * "CommonUI.DisplayNextContent" message runs GachaNext, which removes the effect and starts the
 * detail. When unitDetill calls its overFunction, the caller's callback runs and this object is
 * destroyed.
 */
using UnityEngine;


//유닛 뽑을 때 나오는 이펙트 컨트롤
//	뭐 그런 역할임

public class GachaEffectControl : MessageBehaviour
{
    public DataLotteryList.DataLottery currentDataLottery;
    public GameObject	GachaEffect;
	public GameObject	GachaEffect_money;
    public GameObject	GachaEffectTenTime;
	public GameObject	GachaEffectTenTime_money;
    public GameObject	GachaEffectElevenTime;
	public GameObject	GachaEffectElevenTime_money;

    GameObject	createdGachaEffect;

    public SummonDataDetail unitDetill;
    public CommMethods.OverFunction overfunction;

    public DataUnitList.DataUnitItem [] currentGachaUnits;

    public static void CreateGachaEffectControl(DataUnitList.DataUnitItem [] currentGachaUnits_,
        DataLotteryList.DataLottery dataLottery_, CommMethods.OverFunction overfunction_ = null)
    {
        // The fields are set right after Instantiate returns and before Unity calls Start, so
        // Start sees them; OnAwake has already run by then without them.
        GameObject obj = Instantiate(Resources.Load("Prefab/Summon/GachaEffectPrefab")) as GameObject;
        GachaEffectControl gacha = obj.GetComponent<GachaEffectControl>();

        gacha.currentGachaUnits = currentGachaUnits_;
        gacha.currentDataLottery = dataLottery_;
        gacha.overfunction = overfunction_;
    }

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("CommonUI.DisplayNextContent", gameObject, GachaNext));
        Messenger.RegisterListener(new Listener("Summon.PlayGacha_Effect", gameObject,
            (Message msg)=>{
                MQAudioPlayer.instance.PlaySE ("ui_pre_gacha");
            }));
        base.OnAwake();

        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
    }

    public void OnDestroy()
    {
        Messenger.RemoveListener("CommonUI.DisplayNextContent", gameObject);
        Messenger.RemoveListener("Summon.PlayGacha_Effect", gameObject);
    }

    public void Start()
    {
        // Ten units pick the ten-draw prefabs, eleven units the eleven-draw ones, and any other
        // count the single ones; exchange_item_type 1 picks the plain prefab and 3 the _money one.
        if (currentGachaUnits.Length == 10)
        {
			if(currentDataLottery.exchange_item_type == 1)
			{
				createdGachaEffect = Instantiate(GachaEffectTenTime) as GameObject;
			}else if(currentDataLottery.exchange_item_type == 3)
			{
				createdGachaEffect = Instantiate(GachaEffectTenTime_money) as GameObject;
			}
        }
        else if (currentGachaUnits.Length == 11)
        {
			if(currentDataLottery.exchange_item_type == 1)
			{
				createdGachaEffect = Instantiate(GachaEffectElevenTime) as GameObject;
			}else if(currentDataLottery.exchange_item_type == 3)
			{
				createdGachaEffect = Instantiate(GachaEffectElevenTime_money) as GameObject;
			}
        }
        else
        {
			if(currentDataLottery.exchange_item_type == 1)
			{
				createdGachaEffect = Instantiate(GachaEffect) as GameObject;
			}else if(currentDataLottery.exchange_item_type == 3)
			{
				createdGachaEffect = Instantiate(GachaEffect_money) as GameObject;
			}
        }

        createdGachaEffect.transform.parent = transform;
        createdGachaEffect.transform.localScale = Vector3.one;

        GachaIslandControl gachaIsland = createdGachaEffect.GetComponent<GachaIslandControl>();
        if (gachaIsland != null)
            gachaIsland.SetRarity(currentGachaUnits);

        StartCoroutine(unitDetill.SetShowDetailImage(currentGachaUnits));
    }

    protected void GachaNext(Message m)
    {
        // createdGachaEffect is cleared at the end of this method, so only the first message after
        // Start does anything.
        if (createdGachaEffect == null)
        {
            return;
        }
        AudioTool.PlayGachaRaritySound(currentGachaUnits[0].maxRarity);


        unitDetill.gameObject.SetActive(true);
        // Set before StartShowDetail so the detail view can call it when it finishes.
        unitDetill.overFunction = () =>
            {
                if (overfunction != null)
                    overfunction();

                Destroy(gameObject);
            };

        Destroy(createdGachaEffect.gameObject);

        unitDetill.StartShowDetail(currentGachaUnits);

        Destroy(createdGachaEffect.gameObject);
        createdGachaEffect = null;
    }

}
