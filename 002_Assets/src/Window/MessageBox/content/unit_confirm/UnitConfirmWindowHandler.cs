using UnityEngine;

/// <summary>
/// Confirm box listing unit icons. Its background height depends on how many icons are passed.
/// </summary>
public class UnitConfirmWindowHandler : ConfirmWindowHandler {
	public DisplayOperatingUnitIcon operatingUnitIcon;
	public int defaultHeight = 444;
	public int largeHeight = 600;
	public int messageHeight = 250;

	protected override void OnAwake() {
		registerInitConfirmMessage = "MessageBox.InitUnitConfirm";
		base.OnAwake();
	}
	
	protected override void init(ObjectMessage objMsg) {		
		base.init(objMsg);

		UnitConfirmWindowObject dataObj = (UnitConfirmWindowObject)objMsg.obj;

		if (dataObj.operatingUnitIcons != null) {
			// More than five icons use largeHeight. For example, six icons give 600 and five give
			// 444. A null list leaves the height as it was.
			if (dataObj.operatingUnitIcons.Count > 5)
			{
				background.height = largeHeight;
			} else 
			{
				background.height = defaultHeight;
			}

			if( dataObj.operatingUnitIcons != null && dataObj.operatingUnitIcons.Count > 0 ){
				// Icons are generated only for a non-empty list.
				StartCoroutine( operatingUnitIcon.generateIcon(dataObj.operatingUnitIcons) );
			}
		}
	}
}
