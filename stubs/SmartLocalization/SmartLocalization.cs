// Stand-in for the Smart Localization package: the game imports its namespace (`using SmartLocalization;`) and calls none of it.
namespace SmartLocalization
{
	/// <summary>Holds the namespace; the game's texts come from NGUI's Localization.</summary>
	internal static class LanguageManager { }
}
