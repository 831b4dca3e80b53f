// Stand-in for the DeviceKit device plugin: the game imports its namespace (`using DeviceKit;`) and calls none of it.
namespace DeviceKit
{
	/// <summary>Holds the namespace.</summary>
	internal static class Device { }
}
