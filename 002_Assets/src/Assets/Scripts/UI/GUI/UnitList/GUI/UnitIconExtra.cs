/*
 * Toggles optional badges on a unit icon (protected, equipped, party, skill-exp-up and a selection
 * number), each through a write-only property. Setting one to true spawns its badge prefab from
 * Resources as a child once and keeps it in its own field; setting it to false destroys the badge
 * and clears the field. Sorting orders come from a counter that starts at 10 and only rises while
 * this component lives.
 */
using UnityEngine;

public class UnitIconExtra : MonoBehaviour {
	GameObject protectedGO;
	GameObject equipedGO;
	GameObject partyGO;
	GameObject selectGO;
	GameObject skillExpUpGO;
	
	/// <summary>
	/// Never reset, so each spawn or selection update pushes later sprites higher in the sorting
	/// order.
	/// </summary>
	private int depth = 10;
	
	public bool Protected
	{
		set {
			if(value == true)
				Generate(ref protectedGO, "Prefab/UnitIcon/Icon OnProtected",  new Vector3(-29.3f, 30f, -6f));
			else if (protectedGO != null) {
				Destroy(protectedGO);
				protectedGO = null;
			}
		}
		
	}
	
	public bool Equiped
	{
		set {
			if(value == true)
				Generate(ref equipedGO, "Prefab/UnitIcon/Icon Equiped", new Vector3(33.89f, 34.75f, -5f));
			else if (equipedGO != null) {
				Destroy(equipedGO);
				equipedGO = null;
			}
		}
	}
	
	public bool Partyed
	{
		set {
			if(value == true)
				Generate(ref partyGO, "Prefab/UnitIcon/Icon Party", new Vector3(0f, 47.35f, -7f));
			else if (partyGO != null) {
				Debug.Log("destroy Party Gameobject" + name);
				Destroy(partyGO);
				partyGO = null;
			}
		}
	}
	
	public bool SkillExpUp
	{
		set {
			if(value == true)
				Generate(ref skillExpUpGO, "Prefab/UnitIcon/Skill Exp Up",  new Vector3(-30f, 38f, -7f));
			else if (skillExpUpGO != null) {
				Debug.Log("destroy Party Gameobject" + name);
				Destroy(skillExpUpGO);
				skillExpUpGO = null;
			}
		}
	}
	
	public int SelectNumber
	{
		set {
			// Zero or a negative number hides the number badge; for example 3 spawns the badge if
			// needed and shows "3".
			if(value > 0)
			{
				if(selectGO == null)
					Generate(ref selectGO, "Prefab/UnitIcon/Selected Number", new Vector3(25f, 25f, -3f));
				UnitSelectedNumberHandler numberHandler = selectGO.GetComponentInChildren<UnitSelectedNumberHandler>();
				numberHandler.updateNumber(value.ToString());
				// Every sprite in the badge is reordered and set to opaque white on each update,
				// so repeated updates keep raising the counter.
				SpriteRenderer[] sprites = selectGO.GetComponentsInChildren<SpriteRenderer>();
				foreach(SpriteRenderer spr in sprites)
				{
					spr.sortingLayerName = "UI";
					spr.sortingOrder = depth;
					spr.color = Color.white;
					depth ++;
				}
			}
			else if (selectGO != null) {
				Destroy(selectGO);
				selectGO = null;
			}
		}
	}
	
	private void Generate(ref GameObject record, string path, Vector3 position)
	{
		// Returns early if the badge already exists, so setting a flag to true twice spawns only
		// one copy.
		if(record != null)
			return;
		
		GameObject obj = Resources.Load(path) as GameObject;
		
		record  = Instantiate(obj) as GameObject;
		record.transform.parent = transform;
		record.transform.localScale = Vector3.one;
		record.transform.localPosition = position;
		record.layer = gameObject.layer;
		SpriteRenderer spriteRenderer = record.GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			spriteRenderer.sortingLayerName = "UI";
			spriteRenderer.sortingOrder = depth;
			depth ++;
		}
	}
}
