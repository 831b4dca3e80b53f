/*
 * Fills the event quest button grid when QuestStory.GenerateEventQuest carries the stage list.
 * Each item that has already started and has not yet ended gets an instantiated button, set up
 * with that item. Scrolling is then configured and the grid repositioned after the frame ends.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerResponse;

public class EventQuestStageHandler : MessageBehaviour
{
	public UIGrid buttonsGrid;
	public GameObject eventListPrefab;

	public UIDraggablePanel draggablePanel;

	protected override void OnAwake()
	{
		base.OnAwake();

		// Starts at zero scale, so the panel shows nothing until something scales it up.
		transform.localScale = Vector3.zero;
		transform.localPosition = Vector3.zero;

		registerListen ();
	}

	void OnDestroy()
	{
		removeListen ();
	}

	void registerListen()
	{
		Messenger.RegisterListener (new Listener ("QuestStory.GenerateEventQuest", gameObject, "generateEvent"));
	}

	void removeListen()
	{
		Messenger.RemoveListener ("QuestStory.GenerateEventQuest", gameObject);
	}

	void generateEvent(ObjectMessage objMsg)
	{
		var data = (Velnelix.ServerResponse.DataEventQuestStages)objMsg.obj;
		StartCoroutine (generateEventList (data));
	}

	IEnumerator generateEventList(Velnelix.ServerResponse.DataEventQuestStages data)
	{
		foreach (var item in data.items)
		{
			// Both times are parsed and compared with local time. An item is skipped if it starts
			// now or later, or if it ended before now.
			if (System.DateTime.Parse(item.start_at) >= System.DateTime.Now || System.DateTime.Parse(item.end_at) < System.DateTime.Now)
				continue;

			var go = Instantiate(eventListPrefab) as GameObject;
			if (go != null && buttonsGrid != null)
			{
				Transform trans = go.transform;
				trans.parent = buttonsGrid.transform;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;
				go.layer = buttonsGrid.gameObject.layer;
			}
			
			var script = go.GetComponent<EventQuestContentHandler>();
			script.setupEventQuest(item);
		}

		// Four or fewer buttons turn dragging off; more buttons allow vertical dragging only.
		draggablePanel.scale = buttonsGrid.transform.childCount <= 4 ? Vector3.zero : Vector3.up;

		yield return new WaitForEndOfFrame ();

		buttonsGrid.Reposition ();
	}
}
