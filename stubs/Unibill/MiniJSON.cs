// Stand-in for the Unibill billing SDK (Unibill.Impl.MiniJSON): its JSON decoder, handed on to the MiniJSON stand-in.
namespace Unibill.Impl
{
	public static class MiniJSON
	{
		/// <summary>Parses JSON text: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;; null when it is not JSON.</summary>
		public static object jsonDecode(string json) { return global::MiniJSON.Json.Deserialize(json); }
	}
}
