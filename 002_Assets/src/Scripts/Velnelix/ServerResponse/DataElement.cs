/*
 * Loads element rules from a bundled JSON resource and answers battle questions about them.
 * getInstance deserializes the resource once with Json.NET and caches it, and the static lookups
 * all go through getItem, a linear search by id. Elements flagged isRandom resolve to a weighted
 * pick among other elements on every call, and the attack and defence bonuses compare the resolved
 * elements' strong_element_ids.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class DataElement : LocalStorage<DataElement>
{

    /// <summary>
    /// Cache kept apart from LocalStorage; it stays null after a failed parse, so the next
    /// getInstance call reads the resource again.
    /// </summary>
    private static DataElement instance = null;
    private const string FileName = "Element_MS";

    public string sprite_key_format;
    public string sprite_key;
    public List<Item> items = new List<Item>();

    public class Item
    {
        public string key;
        public List<int> strong_element_ids;
        public int attack_bounus;
        public int defence_bounus;
        public string normal_attak_effect_code;
        public int id = -1;
        public bool isRandom;
        public List<RandomRate> random_element;
        public List<int> color_damage;
        public List<string> color_target_effects_code;

        public Color32 getDamageColor()
        {
            // color_damage must hold at least four entries, read as red, green, blue and alpha;
            // each is cast to byte, so 256 wraps to 0.
            return new Color32((byte)color_damage[0], (byte)color_damage[1], (byte)color_damage[2], (byte)color_damage[3]);
        }

        public Item getRandomItem()
        {
            if (!isRandom || random_element.Count <= 0)
            {
                return null;
            }

            int rateTotal = 0;
            foreach (RandomRate rate in random_element)
            {
                rateTotal += rate.rate;
            }

            // Range with int arguments excludes the upper bound; when every rate is 0 it returns
            // 0, no entry matches, and getItem(0) is returned.
            int ran = UnityEngine.Random.Range(0, rateTotal);
            int r_ID = 0;
            int count = 0;
            int total = 0;
            foreach (RandomRate rate in random_element)
            {
                total += rate.rate;
                // count stays 0, so this picks the first entry whose running total exceeds ran:
                // with rates 30 and 70, ran 45 skips the first (total 30) and selects the second
                // (total 100).
                if(count <= ran && ran < total)
                {
                    r_ID = rate.id;
                    break;
                }
            }

            return getItem(r_ID);
        }
    }

    public class RandomRate
    {
        public int rate;
        public int id = -1;
    }

    public static DataElement getInstance()
    {
        if(instance == null)
        {
            TextAsset file = UnityEngine.Object.Instantiate(Resources.Load(FileName)) as TextAsset ;
            string str = file.text;
            
            try
            {
                instance = JsonConvert.DeserializeObject<DataElement>(str);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.Message + "\n" + e.StackTrace);
                instance = null;
            }
        }

        return instance;
    }

    public static Item getItem(int id)
    {
        Item tempData = null;
        foreach (Item data in getInstance().items)
        {
            if (data.id != id)
            {
                continue;
            }
            tempData = data;
            break;
        }

        return tempData;
    }

    public static string getSpriteName(int id)
    {
        string retSpriteName = null;
        string spriteNameKeyFormat = getInstance().sprite_key_format;
        string spriteNameKey = getInstance().sprite_key;
        string spriteNameKeyValue = null;
        if (getItem(id) == null)
        {
            return null;
        }

        // sprite_key chooses whether the id or the key fills the format, and any other value
        // yields null. With the format elem_{0} and id 3, the result is elem_3.
        if (spriteNameKey == "id")
        {
            spriteNameKeyValue = getItem(id).id.ToString();
        }
        else if (spriteNameKey == "key")
        {
            spriteNameKeyValue = getItem(id).key;
        }

        if (spriteNameKeyValue != null)
        {
            retSpriteName = string.Format(spriteNameKeyFormat, spriteNameKeyValue);
        }

        return retSpriteName;
    }

    public static int getAttackBounusPoint(int senderElementType, int recieverElementType)
    {
        Item se = getItem(senderElementType);
        Item re = getItem(recieverElementType);
        // Both ids must exist in items. Random elements are resolved afresh on each call, so the
        // attack and defence bonuses for one pair may use different picks.
        if (se.isRandom)
        {
            se = se.getRandomItem();
        }
        if (re.isRandom)
        {
            re = re.getRandomItem();
        }

        int b = 0;
        if (se.strong_element_ids.Contains(re.id))
        {
            b = se.attack_bounus;
        }

        return b;
    }

    public static int getDefenceBounusPoint(int senderElementType, int recieverElementType)
    {
        Item se = getItem(senderElementType);
        Item re = getItem(recieverElementType);
        if (se.isRandom)
        {
            se = se.getRandomItem();
        }
        if (re.isRandom)
        {
            re = re.getRandomItem();
        }

        int b = 0;
        // Mutual strength cancels out: when the receiver is strong against the sender and the
        // sender is also strong against the receiver, the bonus stays 0.
        if (re.strong_element_ids.Contains(se.id) && !se.strong_element_ids.Contains(re.id))
        {
            b = re.defence_bounus;
        }

        return b;
    }

    public static Color32 getDamageColor(string effect_code)
    {
        Color32 c = new Color32();

        // Takes the first item whose target effect codes include effect_code; when none does, the
        // default all-zero Color32 is returned.
        foreach (Item item in getInstance().items)
        {
            if ( !item.color_target_effects_code.Contains(effect_code) )
            {
                continue;
            }

            c = item.getDamageColor();
            break;
        }

        return c;
    }
}
