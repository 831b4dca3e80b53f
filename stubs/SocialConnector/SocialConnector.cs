// Stand-in for the SocialConnector sharing plugin: the game imports its namespace (`using SocialConnector;`) and calls none of it.
namespace SocialConnector
{
	/// <summary>Holds the namespace; nothing is shared here.</summary>
	internal static class SocialConnector { }
}
