// Stand-in for the LitJson library: the game imports its namespace (`using LitJson;`) and calls none of it.
namespace LitJson
{
	/// <summary>Holds the namespace; the game reads its JSON with Newtonsoft.Json instead.</summary>
	internal static class JsonMapper { }
}
