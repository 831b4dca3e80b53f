// Stand-in for the Master Audio package (GroupBus): a bus that sound groups play through, with its volume.
using System;

[Serializable]
public class GroupBus
{
	public string busName;
	public float volume = 1f;
	public bool isMuted;
	public bool isPaused;

	public GroupBus(string busName) { this.busName = busName; }
}
