// Stand-in for the Gu3 library's localization: the game imports its namespace (`using Gu3.Localization;`) and calls none of it.
namespace Gu3.Localization
{
	/// <summary>Holds the namespace; the game's texts come from NGUI's Localization.</summary>
	internal static class Texts { }
}
