/*
 * Fills one reward entry's label and picture for a crystal count, an equipment code or a unit;
 * each setter touches only the parts its kind needs.
 */
using UnityEngine;

public class RewardItem : MonoBehaviour
{
    //--計算データ
    private const string key_diamond_count = "Sc_party_select_msg_reward_crystal";
    private const string ico_crystal = "ico_crystal";

    //--表示データ
    public UISprite sp_icon;
    public UILabel lbl_reward_name;

    //--オマケ装備
    public VELNELIXEquipLoadToTexture velnelix_equipe;

    //--ニャンマ
    public VELNELIXUnitLoadToTexture velnelix_unit;

    

	// Use this for initialization
	private void Start()
	{
		
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}

    public void setRewardItemCrystal(int count)
    {
        string val = Localization.instance.Get(key_diamond_count);
        // The localized text is a format string that receives count as its first argument.
        lbl_reward_name.text = string.Format(val, count);
        sp_icon.spriteName = ico_crystal;
    }

    public void setRewardEquipItem(string code)
    {
        DataEquipmentBase.EqptBase equip = CommData.eqptList.getDataByCode(code);
        // An unknown code leaves the label and picture as they were.
        if (equip == null)
        {
            //--データが取れない場合は設定無し
            return;
        }

        lbl_reward_name.text = equip.name;

        velnelix_equipe.setCode(equip.eqpt_code);
    }

    public void setRewardUnitItem(DataUnitBase unit)
    {
        lbl_reward_name.text = unit.unit_name;
        velnelix_unit.setSkinCode(unit.skin_code, unit.size, true);
    }
}
