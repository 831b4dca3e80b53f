// Stand-in for the SimpleJSON library: the game imports its namespace (`using SimpleJSON;`) and calls none of it.
namespace SimpleJSON
{
	/// <summary>Holds the namespace; the game reads its JSON with Newtonsoft.Json instead.</summary>
	internal static class JSON { }
}
