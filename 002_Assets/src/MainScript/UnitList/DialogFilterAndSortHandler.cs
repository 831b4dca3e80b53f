/*
 * Drives a filter-and-sort dialog through MessageManager messages: the handler listens while
 * enabled, keeps the chosen filter and sort in a FilterAndSortLoader, and tells button objects
 * which option to enable or disable. Awake takes the loader from CommData and loads saved values,
 * then the first Update broadcasts an Init message that this handler also listens for and applies
 * through the property setters, which toggles the buttons. On confirm only the changed values are
 * broadcast to the unit list, then the label is updated, settings saved and the old names
 * refreshed; Cancel reloads saved values and swaps the button states back.
 */
using System;
using UnityEngine;

public class DialogFilterAndSortHandler : MonoBehaviour
{
    /// <summary>
    /// Holds the live selection: both properties below read and write it directly, so a pick
    /// changes it before confirm, and Cancel undoes that by calling Load.
    /// </summary>
    protected FilterAndSortLoader filterAndSortLoader;

    //filterFieldName,sortFieldName それぞれの内部的な値。変更されている間は古い値のままなどの仕組み。
    protected string oldFilterFieldName = string.Empty;
    /// <summary>
    /// OnClickConfirm compares the live values against these to decide which of UnitList.Filter and
    /// UnitList.Sort to send.
    /// </summary>
    protected string oldSortFieldName = string.Empty;

    //Start()内では間に合わないのでUpdate()の1回目で初期化を実行する
    protected bool isFirstUpdate = true;

    protected MessageRegisterHelper msgRegHelper;

    //ボタンにより、filterNameが変化する間はボタンの表示が変化する
	//が、UpdateStatusLabelするまでは、内部的に値は変化させない
    protected string filterFieldName
    {
        get
        {
            return filterAndSortLoader.filterFieldName;
        }
        set
        {
            // Captures the previous value before writing so its button can be re-enabled; setting
            // the same value sends enable then disable for one name, leaving that button disabled.
            var oldVal = filterFieldName;

            filterAndSortLoader.filterFieldName = value;

            //前の裏表示しているfilterボタンを有効化
            MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.EnableButtonFilter", oldVal));

            //次の裏表示しているfilterボタンを無効化
            MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.DisableButtonFilter", filterFieldName));
        }
    }

    /// <summary>
    /// Same pattern as filterFieldName, using the sort button messages.
    /// </summary>
    protected string sortFieldName
    {
        get
        {
            return filterAndSortLoader.sortFieldName;
        }

        set
        {
            var oldVal = sortFieldName;

            filterAndSortLoader.sortFieldName = value;

            //前の裏表示しているボタンを有効化
            MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.EnableButtonSort", oldVal));

            //次の裏表示しているボタンを無効化
            MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.DisableButtonSort", sortFieldName));
        }
    }

    protected virtual void AddListeners()
    {
        // Created once and reused because OnEnable can run many times; RemoveListeners only
        // unregisters, so the helper survives a disable.
        if (msgRegHelper == null)
        {
            msgRegHelper = new MessageRegisterHelper(null);
        }

        msgRegHelper.register(new Listener("DialogFilterAndSort.Init", gameObject, HdrInit));
        msgRegHelper.register(new Listener("DialogFilterAndSort.SetFilterName", gameObject, HdrSetFilterName));
        msgRegHelper.register(new Listener("DialogFilterAndSort.SetSortName", gameObject, HdrSetSortName));
        msgRegHelper.register(new Listener("DialogFilterAndSort.OnClickConfirm", gameObject, HdrOnClickConfirm));

        msgRegHelper.register(new Listener("DialogFilterAndSort.Cancel", gameObject, HdrCancel));
        msgRegHelper.register(new Listener("DialogFilterAndSort.ButtonStatusIsReady", gameObject, HdrButtonStatusIsReady));
    }

    protected virtual void RemoveListeners()
    {
        if (msgRegHelper != null)
        {
            msgRegHelper.unregisterAll();
        }
    }

    protected virtual void OnEnable()
    {
        AddListeners();
    }

    protected virtual void OnDisable()
    {
        RemoveListeners();
    }

    protected virtual void Awake()
    {
        // Subclasses override Awake to pick a different loader; it must be set before any property
        // is touched, since every property dereferences it.
        this.filterAndSortLoader = CommData.filterAndSortLoader;

        LoadFilterAndSortStatus();

        // Records the loaded values as the baseline, so a confirm with no changes sends neither
        // UnitList message.
        UpdateOldNames();
    }

    protected virtual void Start()
    {
    }

   	protected virtual void Update()
    {
        if (this.isFirstUpdate)
        {
            //最初の1回でのボタン初期化
            this.isFirstUpdate = false;
            // The Init message carries the current values; HdrInit applies them through the
            // setters, which disables the buttons for the current filter and sort.
            this.InitButtonStatus();
        }
    }

    protected virtual void InitButtonStatus()
    {
        var data = new DataInit
        {
            filterFieldName = filterFieldName,
            sortFieldName = sortFieldName,
        };

        MessageManager.Instance.SendToListeners(new ObjectMessage("DialogFilterAndSort.Init", data));
    }

    private void HdrInit(Message msg)
    {
        // Both casts expect an ObjectMessage carrying a DataInit, as InitButtonStatus sends; any
        // other payload throws InvalidCastException.
        var objMsg = (ObjectMessage)msg;

        var data = (DataInit)objMsg.obj;

        filterFieldName = data.filterFieldName;
        sortFieldName = data.sortFieldName;
    }

    private void HdrSetFilterName(Message msg)
    {
        filterFieldName = msg.MessageValue;
    }

    private void HdrSetSortName(Message msg)
    {
        sortFieldName = msg.MessageValue;
    }

    private void HdrOnClickConfirm(Message msg)
    {
        OnClickConfirm();
    }

    protected virtual void OnClickConfirm()
    {
        // Example: saved filter None, the user picks another filter and confirms; the filter
        // differs, so UnitList.Filter goes out with the converted value, while the unchanged sort
        // sends nothing.
        if (oldFilterFieldName != filterFieldName)
        {
            //文字列を数字に変換
            string newFilterFieldName = FilterNameToConditionName(filterFieldName);

            var condition = new FilterCondition
            {
                field = "element_type",
                value = newFilterFieldName,
            };

            MessageManager.Instance.SendToListeners(new ObjectMessage("UnitList.Filter", condition));
        }

        if (oldSortFieldName != sortFieldName)
        {
            MessageManager.Instance.SendToListeners(new Message("UnitList.Sort", sortFieldName));
        }

        UpdateStatusLabel();
        SaveFilterAndSortStatus();
        // Runs last so this confirm compared against the previous baseline; the next confirm
        // compares against the values just applied.
        UpdateOldNames();
    }
    
    private void HdrCancel(Message msg)
    {
        // Remember the pending choice before Load overwrites it, so its buttons can be re-enabled.
        var currentFilter = filterFieldName;
        var currentSort   = sortFieldName;

        // Load writes the loader fields directly, not through this class's setters, so no button
        // messages go out here; the explicit enable and disable calls below do that.
        LoadFilterAndSortStatus();

        EnableFilterButton(currentFilter);
        EnableSortButton(currentSort);

        // Disabling after enabling means that when the pending and saved names match, the button
        // ends up disabled.
        DisableFilterButton(filterFieldName);
        DisableSortButton(sortFieldName);
    }

    protected void HdrButtonStatusIsReady(Message msg)
    {
        //フィルタおよびソートボタンが全て有効になった

        UpdateStatusLabel();
    }

    protected virtual void UpdateStatusLabel()
    {
        var data = new DataInit
        {
            filterFieldName = filterFieldName,
            sortFieldName = sortFieldName,
        };

        MessageManager.Instance.SendToListeners(new ObjectMessage("DialogFilterAndSort.UpdateStatusLabel", data));
    }

    private void EnableFilterButton(string filterName)
    {
        MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.EnableButtonFilter", filterName));
    }

    private void DisableFilterButton(string filterName)
    {
        MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.DisableButtonFilter", filterName));
    }

    private void EnableSortButton(string sortName)
    {
        MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.EnableButtonSort", sortName));
    }

    private void DisableSortButton(string sortName)
    {
        MessageManager.Instance.SendToListeners(new Message("DialogFilterAndSort.DisableButtonSort", sortName));
    }

    protected virtual void LoadFilterAndSortStatus()
    {
        filterAndSortLoader.Load();
    }

    protected virtual void SaveFilterAndSortStatus()
    {
        filterAndSortLoader.Save();
    }

    public class DataInit
    {
        /// <summary>
        /// Defaults match the loader defaults and apply when a DataInit is built without setting a
        /// field.
        /// </summary>
        public string filterFieldName = FilterAndSortLoader.FILTER_FIELD_NAME_DEFAULT;
        public string sortFieldName = FilterAndSortLoader.SORT_FIELD_NAME_DEFAULT;
    }

    /// <summary>
    /// Maps a filter name to the element_type value: None becomes ALL, any other name is parsed as
    /// a Constants.ElementType member and sent as its integer, e.g. a member whose value is 3 gives
    /// "3". Enum.Parse is case-sensitive here and throws on a name that is not a member.
    /// </summary>
    public static string FilterNameToConditionName(string filterName)
    {
        if (filterName == "None")
        {
            filterName = "ALL";
        }
        else
        {
            // 属性から属性の種類の値取得
            Constants.ElementType elementType = (Constants.ElementType)Enum.Parse(typeof(Constants.ElementType), filterName);
            filterName = ((int)elementType).ToString();
        }

        return filterName;
    }

    public virtual void UpdateOldNames()
    {
        oldFilterFieldName = filterFieldName;
        oldSortFieldName = sortFieldName;
    }
}
