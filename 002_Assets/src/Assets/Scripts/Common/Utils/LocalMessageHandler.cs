/*
 * Delivers MessageManager messages to objects chosen by id. Each LocalMessageHandler registers for
 * its message name in Start and is removed in OnDestroy. SendMessage packs the id and two payloads
 * into an object array, and every listener for that name receives it. Only handlers whose id
 * matches pass the payloads on to OnHandleMessage. ObjectVisibleController uses this to show or
 * hide its object.
 */
using UnityEngine;
//---------------------------------------
// ID宛てのローカルメッセージの受信.
//---------------------------------------
public abstract class LocalMessageHandler : MonoBehaviour
{
	// 受信するメッセージ名
	public string message;
	// 自分のID
	public string id;

	void Start()
	{
		// The message name is read once here, so message and id must be set before Start runs.
		MessageManager.Instance.RegisterListener(new Listener(message, gameObject, "HandleMessage"));
	}

	void OnDestroy()
	{
		MessageManager.Remove(message, gameObject);
	}

	void HandleMessage(ObjectMessage msg)
	{
		// Expects the three-element array that SendMessage builds, [id, userData1, userData2]; a
		// payload of any other shape throws here.
		object[] data = (object[])msg.obj;
		if ((string)data[0] == id)
		{
			OnHandleMessage(msg, id, data[1], data[2]);
		}
	}

	protected abstract void OnHandleMessage(ObjectMessage msg, string id, object userData1, object userData2);

	// message を受信している id のオブジェクトへ送る
	public static void SendMessage(string message, string id, object userData1, object userData2)
	{
		MessageManager.Send(message, (object)new object[] { id, userData1, userData2 });
	}
}

//---------------------------------------
// オブジェクトの状態管理.
//---------------------------------------
public class ObjectVisibleController : LocalMessageHandler
{
	public class State
	{
		public const string VISIBLE = "VISIBLE";
		public const string INVISIBLE = "INVISIBLE";
	}

	protected override void OnHandleMessage(ObjectMessage msg, string id, object userData1, object userData2)
	{
		Debug.Log ("@@@@ ObjectVisibleController.OnHandleMessage()");

		string myState = userData1 as string;
		if (myState != null)
		{
			if (myState == State.VISIBLE)
			{
				Debug.Log (string.Format ("@@@@ {0} -> VISIBLE", id));
				SetVisible(true);
			}
			else if (myState == State.INVISIBLE)
			{
				Debug.Log (string.Format ("@@@@ {0} -> INVISIBLE", id));
				SetVisible(false);
			}
		}
	}

	/// <summary>
	/// Renderers and Colliders are toggled only on this object itself. Children are switched with
	/// SetActive, so their own components follow their objects.
	/// </summary>
	void SetVisible(bool visible)
	{
		// コンポーネント 見た目：Renderer
		Renderer[] renderers = this.gameObject.GetComponents<Renderer> ();
		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = visible;
		}
		// コンポーネント 触り判定：Collider
		Collider[] colliders = this.gameObject.GetComponents<Collider> ();
		foreach (Collider collider in colliders)
		{
			collider.enabled = visible;
		}
		// 子オブジェクト
		foreach (Transform child in this.gameObject.transform)
		{
			child.gameObject.SetActive(visible);
		}
	}

	public static void SendMessage(string message, string id, bool visible)
	{
		if (visible)
		{
			LocalMessageHandler.SendMessage(message, id, State.VISIBLE, null);
		}
		else 
		{
			LocalMessageHandler.SendMessage(message, id, State.INVISIBLE, null);
		}
	}
}
