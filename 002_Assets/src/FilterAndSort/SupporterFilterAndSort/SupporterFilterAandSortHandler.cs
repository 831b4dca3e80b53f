/// <summary>
/// Filter-and-sort dialog handler for supporter selection. Awake swaps in the supporter loader so
/// these settings persist under their own keys, and the handler answers two extra messages. On
/// confirm it always broadcasts the element_type filter and the sort field, whether or not they
/// changed, then updates the label and saves. A SupporterFilter.GetCurrentStatus request replays
/// that same confirm, so listeners can pull the current state on demand.
/// </summary>
public class SupporterFilterAandSortHandler : DialogFilterAndSortHandler
{
    protected override void Awake()
    {
        // Unlike the base Awake, this does not call UpdateOldNames; the override of OnClickConfirm
        // never compares against the old names.
        this.filterAndSortLoader = CommData.supporterFilterAndSortLoader;

        LoadFilterAndSortStatus();
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        msgRegHelper.register(new Listener("Supporter.ButtonIsReady", gameObject, HdrButtonStatusIsReady));
        msgRegHelper.register(new Listener("SupporterFilter.GetCurrentStatus", gameObject, HdrGetCurrentMessage));
    }

    private void HdrGetCurrentMessage(Message msg)
    {
        OnClickConfirm();
    }

    protected override void UpdateStatusLabel()
    {
        var data = new DataInit
        {
            filterFieldName = filterFieldName,
            sortFieldName = sortFieldName,
        };

        MessageManager.Instance.SendToListeners(new ObjectMessage("Supporter.UpdateStatusLabel", data));
    }

    protected override void OnClickConfirm()
    {
        //フィルターは常に送っても問題ない。

        //文字列を数字に変換
        string newFilterFieldName = FilterNameToConditionName(filterFieldName);

        var condition = new FilterCondition
        {
            field = "element_type",
            value = newFilterFieldName,
        };

        MessageManager.Instance.SendToListeners(new ObjectMessage("Supporter.Filter", condition));

        //SupporterSelect.cs と　DragPopCamera.cs の Hdrsortで呼ばれる
        MessageManager.Instance.SendToListeners(new Message("Supporter.sort", sortFieldName));

        UpdateStatusLabel();

        SaveFilterAndSortStatus();
    }
}
