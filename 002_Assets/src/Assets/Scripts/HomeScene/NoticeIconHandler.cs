/*
 * Shows a count badge for one notice message. OnAwake registers ShowCount for messageName, and
 * OnDestroy unregisters it. Each message value is parsed as an integer. The direct children are
 * shown with that count, capped as 99+, or hidden when the count is zero or less.
 */
using UnityEngine;

/// <summary>
/// ユーザホームの各種未発表のお知らせを表示するウィンドウ(メール、*、etc)に
/// 個別の通知機能を追加することが出来る。
/// </summary>
public class NoticeIconHandler : MessageBehaviour
{


	/// <summary>
	/// サブスクライブしたい通知アドレス.
	/// プレハブ上で設定できるようにpublic.
	/// </summary>
	[HideInInspector]
	public string messageName;
	/// <summary>
	/// 数を表示しない単に「!」アイコンを使いたい場合に、
	/// 数として「1」がサポートされているメッセージで、
	/// 数を表示せず「!」アイコンで代替えしたい場合に使用します。
	/// </summary>
	public bool justExclamation;

	private MessageRegisterHelper msgRegHelper;


	// Use this for initialization
	protected override void OnAwake () {
		Debug.Log ("Notice Awake: " + messageName);
		// messageName is read only here, so it must come from serialized prefab data. Setting it
		// after the object has awoken does not change the subscription.
		msgRegHelper = new MessageRegisterHelper (Messenger);
		msgRegHelper.register (new Listener(messageName, gameObject, "ShowCount"));
	}

	void OnDestroy() {
		Debug.Log ("Notice Destroy");
		msgRegHelper.unregisterAll ();
	}


	// Use this for initialization
	void Start () {
		Debug.Log ("Notice Start");
	}

	int lastCount = 0;
	void ShowCount(Message msg) {
		Debug.Log ("ShowCount: " + msg.MessageValue);
		// int.Parse throws on non-numeric text. A repeat of lastCount is skipped, so a first "0"
		// leaves the children as they were. A count of 150 shows "99+" and stores 99.
		int count = int.Parse(msg.MessageValue);
		if (count == lastCount) {
			return;
		}
		if (count <= 0) {
			lastCount = count;
			SetActive (false);
			return ;
		}
		string txt = count.ToString ();
		if (count > 99) {
			count = 99;
			txt = count.ToString() + "+";
		}
		
		lastCount = count;
		// サブスクライブしたユーザからのメッセージではWindow表示
		SetActive(true);
		// Count数
		UILabel countLabel = gameObject.transform.Find ("Label Count").GetComponent<UILabel> ();
		if(justExclamation) {
			countLabel.text="!";
		}else{
			countLabel.text = txt;
		}
	}

	void SetActive(bool activate) {
		Transform thisTf = gameObject.transform;
		for (int i = 0, imax=thisTf.childCount; i < imax; ++i) {
			Transform tf = thisTf.GetChild (i);
			tf.gameObject.SetActive(activate);
		}
	}

	void HideCount(Message msg) {
		NGUITools.SetActiveChildren(gameObject, false);
	}
		
}
