/*
 * Shows a row of stars lit up to a given rarity. Init runs once, from Start or from the first
 * SetRarityAndMaxRarity call. It collects children named Star01, Star02 and so on until a name is
 * missing, and hides each one's Star_Black.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaStarControl : MonoBehaviour
{
    bool ifInit = false;

    List<Transform> starChilds = new List<Transform>();

	void Start()
	{
	
        if (ifInit == false)
            Init();
	}

    void Init()
    {
        int i = 1;
        while (true)
        {
            // The name is "Star0" plus the number, so a tenth child would have to be called
            // "Star010".
            Transform child = transform.FindChild("Star0" + i);

            if (child == null)
                break;

            UISprite itemGlow = child.transform.FindChild("Star_Black").GetComponent<UISprite>();

            itemGlow.enabled = false;

            starChilds.Add(child);

            i++;
        }

        ifInit = true;
    }

    public void SetRarityAndMaxRarity(int rarity_)
    {
        if (ifInit == false)
            Init();

        for (int i = 0; i < starChilds.Count; i++)
        {
            UISprite star = starChilds[i].FindChild("Star_Img").GetComponent<UISprite>();
            UISprite starGlow = starChilds[i].FindChild("Star_Glow").GetComponent<UISprite>();
            UISprite starBlack = starChilds[i].FindChild("Star_Black").GetComponent<UISprite>();
            
            // Indices run from 0, so rarity_ 2 lights stars 0, 1 and 2 and blacks out the rest.
            if (i > rarity_)
            {
                star.enabled = false;
                starGlow.enabled = false;
                starBlack.enabled = true;
            }
            else
            {
                star.enabled = true;
                starGlow.enabled = true;

                starBlack.enabled = false;
            }
        }
    }

}
