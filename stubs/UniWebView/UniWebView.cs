// Stand-in for the UniWebView plugin: a web view that records what it was asked to load and show, and shows nothing.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);

	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadBeginDelegate OnLoadBegin;

	public event LoadCompleteDelegate OnLoadComplete;

	public event ReceivedMessageDelegate OnReceivedMessage;

	/// <summary>The address of the page, as set in the inspector or by the game.</summary>
	public string url;

	/// <summary>Whether the view loads url when it starts, as set in the inspector.</summary>
	public bool loadOnStart;

	/// <summary>Whether the device's back button closes the view.</summary>
	public bool backButtonEnable = true;

	/// <summary>The margins between the screen's edges and the view.</summary>
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	/// <summary>The address of the last page it was asked to load; null before any.</summary>
	public string loadedUrl { get; private set; }

	/// <summary>The HTML of the last page given as text; null when it was loaded by address.</summary>
	public string loadedHtml { get; private set; }

	/// <summary>Whether the view is shown (nothing is drawn).</summary>
	public bool isShown { get; private set; }

	void Start()
	{
		if (loadOnStart && !string.IsNullOrEmpty(url)) LoadUrl(url, null);
	}

	void LoadUrl(string address, string html)
	{
		loadedHtml = html;
		loadedUrl = address;
		if (OnLoadBegin != null) OnLoadBegin(this, address);
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}

	/// <summary>Loads the HTML text as the page at baseUrl: the load begins and completes at once.</summary>
	public void LoadHTMLString(string htmlString, string baseUrl)
	{
		LoadUrl(baseUrl, htmlString);
	}

	public void Show() { isShown = true; }

	public void Hide() { isShown = false; }

	/// <summary>Stops loading; every load here is already complete.</summary>
	public void Stop() { }

	/// <summary>What the page does when it opens a "uniwebview://path?key=value" address: the view passes the message to the game.</summary>
	public void ReceiveMessageFromPage(string rawMessage)
	{
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
	}
}
