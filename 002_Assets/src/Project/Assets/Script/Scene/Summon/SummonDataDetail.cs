using System.Collections;
using UnityEngine;

/// <summary>
/// 召喚演出の後に、召喚したユニットを1体ずつ表示する。
/// 画面をタップすると次のユニット、最後のユニットの後は終了時の処理を呼ぶ
/// </summary>
public class SummonDataDetail : MessageBehaviour
{
    /// <summary>
    /// ユニットの大きい画像
    /// </summary>
    public UITexture unitTexture;

    /// <summary>
    /// 全てのユニットを表示し終わった時の処理
    /// </summary>
    public CommMethods.OverFunction overFunction;

    DataUnitList.DataUnitItem[] units;
    Texture2D[] textures = new Texture2D[0];
    int index;

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("Summon.Tap", gameObject, OnTap));
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("Summon.Tap", gameObject);
    }

    /// <summary>
    /// 演出中にユニットの画像を読み込んでおく
    /// </summary>
    public IEnumerator SetShowDetailImage(DataUnitList.DataUnitItem[] items)
    {
        textures = new Texture2D[items.Length];

        GameObject loaderObj = new GameObject("SummonUnitImageLoader");
        UnitImageLoader loader = loaderObj.AddComponent<UnitImageLoader>();
        loader.iconType = UnitImageLoader.Size.Large;

        for (int i = 0; i < items.Length; i++)
        {
            loader.texture = null;
            yield return loader.StartCoroutine(loader.downloadImage(items[i].unit_id));
            textures[i] = loader.texture;
        }

        Destroy(loaderObj);
    }

    /// <summary>
    /// 1体目から表示を始める
    /// </summary>
    public void StartShowDetail(DataUnitList.DataUnitItem[] items)
    {
        units = items;
        index = 0;
        ShowDetail();
    }

    void ShowDetail()
    {
        unitTexture.mainTexture = (index < textures.Length) ? textures[index] : null;
        Messenger.SendToListeners(new ObjectMessage("UnitList.Summon", units[index]));
    }

    void OnTap(Message msg)
    {
        if (units == null)
        {
            return;
        }

        index++;
        if (index < units.Length)
        {
            ShowDetail();
            return;
        }

        units = null;
        if (overFunction != null)
        {
            overFunction();
        }
    }
}
