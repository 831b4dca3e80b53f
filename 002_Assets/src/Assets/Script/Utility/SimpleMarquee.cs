/*
 * Builds an endless strip by laying out children named "Button Scroll 1" to "Button Scroll N" in a
 * row or column and cloning that set on both sides, then scrolls this transform and jumps it back
 * to zero each time it has moved one set length. marquee must run before scrolling, since it sets
 * resetDistance; Start calls it when marqueeAtStart is set. cellWidth or cellHeight, picked by
 * arrangement, is the step between items.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleMarquee : MonoBehaviour {
	
	public Transform rootMarqueeTransform;
	
	Transform mTransform;
	
	Vector4 startPanelClipRange;
	
	UIPanel uiPanel;
	
	int resetDistance = 0; 
	
	public UIGrid.Arrangement arrangement;
	/// <summary>
	/// child object size info.
	/// </summary>
	public int cellWidth;
	public int cellHeight;
	
	/// <summary>
	/// auto scroll
	/// </summary>
	public bool autoScroll;
	public Vector2 scrollVector;
	
	public bool marqueeAtStart = true;
	
	// Use this for initialization
	void Start () {
		mTransform = transform;
		
		uiPanel = GetComponent<UIPanel>();
		if (uiPanel != null) {
			startPanelClipRange = uiPanel.clipRange;
		}
		
		if (marqueeAtStart) marquee();
	}
	/// <summary>
	/// calc the scroll distance.
	/// </summary>
	public void marquee( ) {
		// One set length: 4 children with cellWidth 100 in a horizontal arrangement give 400.
		resetDistance = (arrangement == UIGrid.Arrangement.Horizontal) ? (cellWidth * rootMarqueeTransform.childCount) : (cellHeight * rootMarqueeTransform.childCount);
		
		arrange();
	}
	

	
	/// <summary>
	/// get child object by name, sort by object name.
	/// </summary>
	void arrange() {
		List<Transform> list = new List<Transform>();
		// Names are looked up from 1 to childCount; children that don't match are left out of the
		// list but still count in resetDistance.
		for (int i=1; i<=rootMarqueeTransform.childCount; i++) {
			Transform childTran = rootMarqueeTransform.Find("Button Scroll " + i.ToString());
			if (childTran) {
				list.Add(childTran);
			}
		}
		
		// The forward pass keeps the originals at offset 0 and adds clones at +1 and +2 set
		// lengths; the back pass adds clones at -1 and -2. With 4 items and width 100, originals
		// sit at 0 to 300 and clones at 400 to 1100 and -800 to -100.
		reposition(list, MARQUEE_COPY_COUNT, 1);
		reposition(list, MARQUEE_BACK_COPY_COUNT, -1, true);
	}
	
	
	private const int MARQUEE_COPY_COUNT = 3;
	private const int MARQUEE_BACK_COPY_COUNT = 2;
	
	void reposition(List<Transform> list, int copyCount, int direction, bool generateCopyDirectly = false) {
		for (int c=0; c<copyCount; c++) {
			
			int i = 0;
			int _c = c;
			
			// Shifts back copies one set further out so that none of them lands on the originals
			// at offset 0.
			if (generateCopyDirectly && direction < 0) _c += 1;
			
            int offset;
            offset = (arrangement == UIGrid.Arrangement.Horizontal) ? (_c * list.Count * direction * cellWidth) : (_c * list.Count * direction * cellHeight);
			
			foreach (Transform item in list) {	
                Transform obj = item;
				
				if (c > 0 || generateCopyDirectly) {

                    GameObject _copyObj = Instantiate(item.gameObject) as GameObject;
                    _copyObj.name = item.gameObject.name;
                    _copyObj.transform.parent = rootMarqueeTransform;
                    // Position and scale are reset under the new parent before the offset is
                    // applied below.
                    _copyObj.transform.localPosition = Vector3.zero;
					_copyObj.transform.localScale = Vector3.one;

                    obj = _copyObj.transform;
		
				}		
				
				float curZ = obj.localPosition.z;
		
				obj.localPosition = (arrangement == UIGrid.Arrangement.Horizontal) ? new Vector3( offset + cellWidth * i, obj.localPosition.y, curZ ) : new Vector3( obj.localPosition.x, offset + cellHeight * i, curZ );		
				
				i++;	
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (autoScroll) {
			if (arrangement == UIGrid.Arrangement.Horizontal) {
				scrollVector.y = 0;
			} else {
				scrollVector.x = 0;
			}

			mTransform.localPosition += new Vector3(scrollVector.x, scrollVector.y, 0)*Time.deltaTime;	
		}
		
		
		bool isHorizontal = (arrangement == UIGrid.Arrangement.Horizontal);
		float scrollPos = isHorizontal ? mTransform.localPosition.x : mTransform.localPosition.y;
		// While resetDistance is still 0, before marquee runs, this condition holds every frame.
		if (Mathf.Abs(scrollPos) >= resetDistance) {
			
			mTransform.localPosition = isHorizontal ? new Vector3(0, mTransform.localPosition.y, mTransform.localPosition.z) : new Vector3(mTransform.localPosition.x, 0, mTransform.localPosition.z);	
			
			if (uiPanel != null) {
				uiPanel.clipRange = startPanelClipRange;
			}
			
			transform.BroadcastMessage("UpdateStateFromBroadcast", SendMessageOptions.DontRequireReceiver);
	
		}
		
	}
	
}
