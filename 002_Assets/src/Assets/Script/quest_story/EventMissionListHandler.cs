/*
 * Builds the event-mission list panel when a GenerateMissionList message carries an event quest
 * stage item. A coroutine empties the grid and waits a frame. It then instantiates one row per
 * mission, greying out and disabling rows that cost more than the player's maximum stamina.
 * Finally it repositions the grid and announces the combo list and completion. The panel's tween
 * reports its end as MissionListTweenFinished.
 */
using UnityEngine;
using System.Collections;

public class EventMissionListHandler : MessageBehaviour
{
	public UIGrid listGrid;
	public GameObject listPrefab;
	public Vector3 defautStartPosition;
	public UIDraggableCamera draggableCam;

	protected override void OnAwake()
	{
		base.OnAwake ();

		transform.localPosition = Vector3.one * 1000;

		var tween = GetComponent<UITweener>();
		EventDelegate tweenEvent = new EventDelegate(this, "moveTweenFinished");
		tween.onFinished.Add(tweenEvent);

		registerListen ();
	}

	void OnDestroy()
	{
		removeListen ();
	}

	void registerListen()
	{
		Messenger.RegisterListener (new Listener ("QuestStory.GenerateMissionList", gameObject, "generateEvent"));
	}

	void removeListen()
	{
		Messenger.RemoveListener ("QuestStory.GenerateMissionList", gameObject);
	}

	void generateEvent(ObjectMessage objMsg)
	{
		var data = (Velnelix.ServerResponse.DataEventQuestStages.Item)objMsg.obj;
		StartCoroutine (generateMissionList (data));
	}

	void moveTweenFinished()
	{
		Messenger.SendToListeners (new Message ("QuestStory.MissionListTweenFinished", string.Empty));
	}

	IEnumerator generateMissionList(Velnelix.ServerResponse.DataEventQuestStages.Item data)
	{
		// Always takes child 0 and unparents it first. Destroy is deferred to the end of the
		// frame, so without unparenting, childCount would never drop and this loop would not end.
		while (listGrid.transform.childCount > 0)
		{
			Transform child = listGrid.transform.GetChild(0);
			child.parent = null;
			Destroy(child.gameObject);
		}

		// Waits one frame so the destroyed rows are gone before new ones are added.
		yield return null;

		int index = 0;
		foreach (var item in data.missions)
		{
			var go = Instantiate(listPrefab) as GameObject;
			if (go != null && listGrid != null)
			{
				Transform t = go.transform;
				t.parent = listGrid.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				t.name = index + "_mission";
				go.layer = listGrid.gameObject.layer;
			}
			
			var script = go.GetComponent<EventMissionContentHandler>();
			script.setupContent(item.name, item.stamina, item.description, item.mission_id, item.extra.represent_element_type);

			// Example: with max stamina 50, a mission costing 60 gets a half-transparent,
			// unclickable row, since even a full refill could not pay for it.
			if (CommData.MemberMe.item.max_stamina < int.Parse(item.stamina))
			{
				var widgets = go.GetComponentsInChildren<UIWidget>();
				foreach (var label in widgets)
					label.color = new Color(1, 1, 1, 0.5f);

				go.GetComponent<Collider>().enabled = false;
			}

			++index;
		}

		// With four rows or fewer, the drag scale is zero and the list cannot scroll. With more
		// rows, dragging moves the list vertically only.
		draggableCam.scale = listGrid.transform.childCount <= 4 ? Vector3.zero : Vector3.up;
		Debug.Log (listGrid.transform.childCount + ", " + (listGrid.transform.childCount <= 4) + "scale ?? " + draggableCam.scale);

		// Waits for the end of the frame so the new children exist before the grid lays them out.
		yield return new WaitForEndOfFrame ();

		listGrid.Reposition ();

		Messenger.SendToListeners (new ObjectMessage ("QuestStory.GenerateComboList", data.combos));
		MessageManager.Instance.SendToListeners (new Message ("QuestStory.GenerateMissionListComplete", string.Empty));
	}
}
