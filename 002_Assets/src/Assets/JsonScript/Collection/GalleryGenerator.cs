/*
 * Fills a UI grid with 500 randomly chosen photo prefabs as children, each named by its index, and
 * then lays them out. The two private methods set the panel's widgetsAreStatic flag on and off.
 */
using UnityEngine;
using System.Collections;

public class GalleryGenerator : MonoBehaviour {
	public GameObject[] photoPrefabs;
	private UIGrid uiGrid;
	private UIPanel uiPanel;
	private float startY;

	// Use this for initialization
	IEnumerator Start () {
		uiGrid = this.GetComponent<UIGrid> ();
		uiPanel = this.GetComponent<UIPanel> ();

		int maxCount = 500;
		for (int i=0; i<maxCount; i++) {
			GameObject photoPrefab = photoPrefabs[Random.Range(0,photoPrefabs.Length)];
			GameObject photo = Instantiate(photoPrefab) as GameObject;
			photo.transform.parent = this.transform;
			photo.transform.localPosition = Vector3.zero;
			photo.transform.localScale = Vector3.one;
			photo.name = i.ToString();			
		}

		// Repositioning waits for the end of the frame so that all the new children are in place
		// first.
		yield return new WaitForEndOfFrame();
		uiGrid.Reposition ();

	}
	
	private void panelChange(){
		uiPanel.widgetsAreStatic = true;
	}

	private void dragFinished(){
		uiPanel.widgetsAreStatic = false;
	}

	// Update is called once per frame
	void Update () {
	}
}
