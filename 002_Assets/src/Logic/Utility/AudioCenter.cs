using UnityEngine;

/// <summary>
/// Audio center.
/// 现在也是只起Audio的接口来使用。
/// </summary>
public class AudioCenter  {

	/// <summary>
	/// The player.
	/// </summary>
	public static readonly AudioPlayer2D player = MQAudioPlayer.instance;
}
