/*
 * Maps a gacha rarity to one of three draw sound effects and can post the chosen one as a PlaySE
 * message.
 */
using UnityEngine;
using Constants;

/// <summary>
/// Audioに関するツール。
/// </summary>
public class AudioTool 
{
	public AudioTool()
	{
	}
	
	public static void PlayGachaRaritySound(int rarity)
	{
		string sound_name = GetGachaRaritySoundName(rarity);
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.PlaySE", sound_name), null);
	}
	
	public static string GetGachaRaritySoundName(int rarity)
	{
		string sound_name = string.Empty;
		// Rarity 1 or 2 gives SE_Gacha_1, and 3 or 4 gives SE_Gacha_2. Any other value gives
		// SE_Gacha_3, including 0, negatives and 5 or above; for example, rarity 7 gives
		// SE_Gacha_3.
		switch(rarity)
		{
		case 1:
		case 2:
			sound_name = AudioRes.SE_Gacha_1;
			break;
		case 3:
		case 4:
			sound_name = AudioRes.SE_Gacha_2;
			break;
		default:
			sound_name = AudioRes.SE_Gacha_3;
			break;
		}
		return sound_name;
	}
}
