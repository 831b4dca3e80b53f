/*
 * Builds the honor list content under this object from prefabs. Create picks a prefab by content
 * type, then the coroutine instantiates it and passes its ContentBaseView and the caller's data to
 * the callback. Both the view and the object are then recorded. Separators are created immediately
 * and recorded only as game objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BattlePvpHonorList {
	public class ContentListView : MonoBehaviour {
		public enum ContentType {
			Unit    = 0,
			Weapon  = 1,
			Armor   = 2,
			Accessory = 3,
			Crystal = 4,
			Money   = 5,
		}
		public GameObject prefabContentUnit;
		public GameObject prefabContentEqpt;
		public GameObject prefabContentCrystal;
		public GameObject prefabSpriteSeperateLine;
		protected List<ContentBaseView> listContentView;
		/// <summary>
		/// Holds every created object, separators included; listContentView holds only the content
		/// views.
		/// </summary>
		protected List<GameObject> listContent;

		void Awake() {
			this.listContentView = new List<ContentBaseView>();
			this.listContent = new List<GameObject>();
		}

		void Start() {

		}

		public void Create(ContentType type, System.Action<ContentBaseView, object> callback, object data) {
			StartCoroutine(CreateContent(type, callback, data));
		}

		public void CreateSeperateLine(System.Action<GameObject, object> callback, object data) {
			GameObject gameObj = UITools.createPrefab(this.prefabSpriteSeperateLine, this.gameObject.transform);
			AddContentGameObj(gameObj);
			if (callback != null) {
				callback(gameObj, data);
			}
		}

		protected IEnumerator CreateContent(ContentType type, System.Action<ContentBaseView, object> callback, object data) {
			GameObject prefab = null;
			// Crystal and Money share one prefab; Weapon, Armor and Accessory share the equipment
			// prefab.
			switch (type) {
			case ContentType.Unit:
				prefab = this.prefabContentUnit;
				break;
			case ContentType.Crystal:
			case ContentType.Money:
				prefab = this.prefabContentCrystal;
				break;
			case ContentType.Weapon:
			case ContentType.Armor:
			case ContentType.Accessory:
				prefab = this.prefabContentEqpt;
				break;
			}
			// Null only when the chosen prefab field is unassigned; then nothing is created and
			// the callback is not called.
			if (prefab != null) {
				GameObject newGameObj = UITools.createPrefab(prefab, this.transform);
				ContentBaseView contentView = newGameObj.GetComponent<ContentBaseView>();
				if (callback != null) {
					callback(contentView, data);
				}
				AddContentView(contentView);
				AddContentGameObj(newGameObj);
			}
			yield return new WaitForSeconds(0);
		}

		protected void AddContentView(ContentBaseView view) {
			this.listContentView.Add(view);
		}

		protected void AddContentGameObj(GameObject contentGameObj) {
			this.listContent.Add(contentGameObj);
		}
	}
}
