// Stand-in for the GCM push-notification plugin: no device is registered for push here.
public static class GCMRegisteredDevice
{
	/// <summary>The id that push registration gave this device: empty, as none took place.</summary>
	public static string GetRegisteredId() { return string.Empty; }
}
