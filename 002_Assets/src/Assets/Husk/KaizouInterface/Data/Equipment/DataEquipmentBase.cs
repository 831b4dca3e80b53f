using System.Collections.Generic;

using Newtonsoft.Json;

// 装備品マスタの基本データ
[System.Serializable]
public class DataEquipmentBase
{
    // 装備品（武器・防具・アクセサリ共通）
    [System.Serializable]
    public class EqptBase
    {
        public string eqpt_code;                    // 装備品コード
        public string name;                         // 装備品名
        public string description;                  // 説明
        public int on_sales;                        // ショップで販売中か(1:販売中)
        public string[] effect_codes;               // 装備効果のエフェクトコード
        public EqptPrice purchase_price;            // 購入価格
        public EqptRequirement requirement;         // 装備条件
        public EqptDataBase data;                   // 強化値

        [JsonIgnore]
        public CommTypes.EnumEqptType eqptType;     // 装備種類(リストの読み込み時に設定)

        public CommTypes.EnumEqptType getEqptType()
        {
            return eqptType;
        }

        // 装備可能な会員レベル
        public int getLevelRequirement()
        {
            return (requirement == null) ? 0 : requirement.member_level;
        }

        // 装備可能な属性(0:属性なし)
        public int getElementRequirement()
        {
            if (requirement == null || requirement.element_type == null || requirement.element_type.Count == 0)
            {
                return 0;
            }
            return requirement.element_type[0];
        }

        [JsonIgnore]
        public CommTypes.EnumElemType elemType
        {
            get { return (CommTypes.EnumElemType)getElementRequirement(); }
        }

        [JsonIgnore]
        public string imageName
        {
            get
            {
                string name = eqpt_code;
                ElemTools.getImageNameFromEqptCode(eqpt_code, ref name);
                return name;
            }
        }
    }

    // 購入価格
    [System.Serializable]
    public class EqptPrice
    {
        public int money;       // コイン
        public int diamond;     // 魔晶石
    }

    // 装備条件
    [System.Serializable]
    public class EqptRequirement
    {
        public int member_level;                // 会員レベル
        public List<int> element_type;          // 装備可能な属性(空なら全属性)
    }

    // 強化値
    [System.Serializable]
    public class EqptDataBase
    {
        public EqptDataContentBase equipment_me;    // 装備による強化値
        public EqptDataContentBase passive_me;      // 装備によるパッシブ強化値（％）
    }

    // 強化値の中身
    [System.Serializable]
    public class EqptDataContentBase
    {
        public int hp_max_up;
        public int attack_up;
        public int defense_up;
        public int speed_up;
        public int max_hp_down;
        public int attack_down;
        public int defense_down;
        public int speed_down;
        public int _fixed_max_hp_up;
    }
}
