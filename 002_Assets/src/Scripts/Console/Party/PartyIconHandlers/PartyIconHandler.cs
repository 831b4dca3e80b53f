using UnityEngine;
using System.Collections;

/// <summary>
/// パーティ編成画面のパーティ枠1つ分のユニットアイコン
/// </summary>
public class PartyIconHandler : TextureBundleLoader
{
    public UILabel blank;
    public UILabel cost;
    public UITexture elementType;
    public UITexture icon;
    public UILabel level;
    public UISprite selectedMark;

    MemberUnit mMemberUnit = null;
    bool mIsBlank = true;
    bool mSelected = false;
    bool mIsViewableCost = false;
    string currSkinCode = string.Empty;

    /// <summary>
    /// 枠にユニットを設定する
    /// </summary>
    public void SetMemberUnit(MemberUnit value)
    {
        mMemberUnit = value;
        mIsBlank = false;
        blank.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        GetComponent<MQPartyUnitIconHandler>().setUnitData(value.getDataUnit());
        StartCoroutine(SetUnitIcon(string.Format("{0:D10}", value.skinCode)));
    }

    IEnumerator SetUnitIcon(string skinCode)
    {
        if (currSkinCode != skinCode)
        {
            currSkinCode = skinCode;
            yield return StartCoroutine(DownloadBundle("units", skinCode));

            LoadTexture(skinCode + "_icon");
            icon.mainTexture = texture;
        }
        icon.alpha = 1.0f;

        cost.text = "COST: " + mMemberUnit.cost.ToString();
        elementType.mainTexture = Resources.Load(string.Format("img/unit/frame_icon_{0}", mMemberUnit.elementType), typeof(Texture2D)) as Texture2D;
        elementType.gameObject.SetActive(true);
        level.text = "LV:" + mMemberUnit.level.ToString();
        level.gameObject.SetActive(true);
    }

    /// <summary>
    /// 枠を空にする。fadeがtrueの時はアイコンを消えていくように表示する
    /// </summary>
    public IEnumerator ToBlank(bool fade)
    {
        if (fade)
        {
            while (icon.alpha > 0f)
            {
                icon.alpha -= 0.2f;
                yield return 0;
            }
        }

        mIsBlank = true;
        mMemberUnit = null;
        currSkinCode = string.Empty;
        blank.gameObject.SetActive(true);
        icon.gameObject.SetActive(false);
        icon.alpha = 1.0f;
        elementType.gameObject.SetActive(false);
        level.gameObject.SetActive(false);
        isViewableCost = false;
    }

    public int getCost()
    {
        if (mMemberUnit != null && !mIsBlank)
        {
            return mMemberUnit.cost;
        }
        return 0;
    }

    public bool selected
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            selectedMark.gameObject.SetActive(mSelected);
        }
    }

    public bool isViewableCost
    {
        get { return mIsViewableCost; }
        set
        {
            mIsViewableCost = value;
            cost.gameObject.SetActive(mIsViewableCost);
        }
    }
}
