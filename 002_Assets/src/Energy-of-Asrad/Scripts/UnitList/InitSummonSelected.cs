/*
 * Shifts this clipped panel's content sideways when a "Summon.InitSummonSelected" message arrives,
 * while keeping the visible window fixed. The listener is registered in OnAwake and removed in
 * OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel), typeof(SpringPanel))]
public class InitSummonSelected : MessageBehaviour
{
	private UIPanel uiPanel;
    public int defaultWidth = -560;
	
    
    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("Summon.InitSummonSelected", gameObject, "initSummonSelected"));
        uiPanel = GetComponent<UIPanel>();
	}
    
    private void OnDestroy()
    {
        Messenger.RemoveListener("Summon.InitSummonSelected", gameObject);
    }

    private void initSummonSelected(Message m)
    {
        int cell = int.Parse(m.MessageValue);
        float width = defaultWidth * cell;

        transform.localPosition = new Vector3(transform.localPosition.x + width, transform.localPosition.y, transform.localPosition.z);

        Vector4 clipRange = uiPanel.clipRange;
        // The clip range moves opposite to the content. For example, cell 2 gives width -1120, so
        // x drops by 1120 while clip x rises by 1120.
        clipRange.x -= width;
        uiPanel.clipRange = clipRange;
        
    }
}
