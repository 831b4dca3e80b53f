// Stand-in for the UniWebView plugin (UniWebViewMessage): a message that the page sent as a "scheme://path?args" address.
using System;

public struct UniWebViewMessage
{
	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
		string rest = rawMessage ?? string.Empty;
		int schemeEnd = rest.IndexOf("://", StringComparison.Ordinal);
		if (schemeEnd >= 0) rest = rest.Substring(schemeEnd + 3);
		int query = rest.IndexOf('?');
		path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest).TrimEnd('/');
	}

	public string rawMessage { get; private set; }

	/// <summary>The part between "://" and "?": what the page asks for (e.g. "close").</summary>
	public string path { get; private set; }
}
