/*
 * Shows a rank badge by looking up a sprite named rank_ plus the number among the assigned
 * sprites, which are indexed by name on Awake.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class HonerMarkView : MonoBehaviour 
	{
		public SpriteRenderer spriteRenderer;
		
		public Sprite[] honerSprites;
		private Dictionary<string, Sprite> honorList = new Dictionary<string, Sprite>();
		
		private void Awake()
		{
			for(int i = 0; i < honerSprites.Length; i++)
			{
				honorList.Add(honerSprites[i].name, honerSprites[i]);
			}
		}
		
		public void SetHonorMark(int rank)
		{
			// Rank 3 looks for "rank_3"; an unknown rank leaves the current sprite in place.
			string spriteName = "rank_" + rank;
			if(honorList.ContainsKey(spriteName))
			{
				spriteRenderer.sprite = honorList[spriteName];
			}
		}
	}
}
