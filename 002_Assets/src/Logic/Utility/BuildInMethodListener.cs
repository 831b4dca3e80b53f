/*
 * Base for components that run Process only when the Unity callback named in methodName fires.
 * Each hooked callback calls CheckAndProcess, which reads the calling method's name from the
 * stack.
 */
using UnityEngine;
using System.Diagnostics;
using System.Reflection;

/// <summary>
/// ビルトインメソッドリスナー。
/// 用于在UnityEdit中设定规定的Listener法。
/// 规定的Listener法到来时,执行Process()法.
/// </summary>
public abstract class BuildInMethodListener : MonoBehaviour {


	/// <summary>
	/// ビルトインメソッド_名前です。
	/// </summary>
	[HideInInspector]
	public string methodName;
	
	/// <summary>
	/// 規定メソッド到来の時、本メソッドで押下処理を行う
	/// </summary>
	protected abstract void Process();
	
	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
		CheckAndProcess();
	}

	protected virtual void OnDisable()
	{
		CheckAndProcess();
	}

	protected virtual void Start()
	{
		CheckAndProcess();
	}
	
	protected virtual void OnClick()
	{
		CheckAndProcess();
	}
	
	protected virtual void OnDestroy()
	{
		CheckAndProcess();
	}

	protected virtual void CheckAndProcess()
	{
		StackTrace st = new StackTrace();
		// Frame 1 is the method that called CheckAndProcess, such as OnClick. With methodName
		// "OnClick", only clicks run Process. The name comparison is exact and case-sensitive.
		StackFrame frame = st.GetFrame(1);
		string curmName = frame.GetMethod().Name;
		if(methodName == curmName)
		{
			Process();
		}
	}
}
