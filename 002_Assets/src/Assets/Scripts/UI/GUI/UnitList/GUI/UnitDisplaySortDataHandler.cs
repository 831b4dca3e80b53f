/*
 * Shows a small overlay on a unit icon that matches the current sort field: an attribute number, a
 * level or max-level badge, or rarity. DisplaySortData looks the field name up in a table built by
 * Init and calls the matching handler; names not in the table hide the overlay. Each handler keeps
 * at most one spawned prefab in lastObj and, through state, destroys it and loads a new one from
 * Resources only when the overlay kind changes; otherwise it just rewrites the digits. After an
 * update ReSortDepth renumbers child sprite orders from 10 and copies the parent's layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitDisplaySortDataHandler : MonoBehaviour 
{
	/// <summary>
	/// Init runs here too in case this is called before Awake; for example "cost" calls
	/// DisplayCost, while an unlisted field name hides the overlay.
	/// </summary>
	public virtual void DisplaySortData(string sortFieldName, DataUnitBase unitData)
	{
		if (listDisplayHandler == null)
			Init();
		
		if (listDisplayHandler.ContainsKey(sortFieldName))
			listDisplayHandler[sortFieldName].Invoke(unitData);
		else
			DisplayNothing(unitData);
	}
	
	protected virtual void DisplayHP(DataUnitBase unitData)
	{
		DisplayAttributeOnly(unitData.calculatedMaxHP.ToString());	
	}
	protected virtual void DisplayATK(DataUnitBase unitData)
	{
		DisplayAttributeOnly(unitData.calculatedAttack.ToString());
		
	}
	protected virtual void DisplayDEF(DataUnitBase unitData)
	{
		DisplayAttributeOnly(unitData.calculatedDefense.ToString());
	}
	protected virtual void DisplayCost(DataUnitBase unitData)
	{
		DisplayAttributeOnly(unitData.cost.ToString());
	}
	protected virtual void DisplaySPD(DataUnitBase unitData)
	{
		DisplayAttributeOnly(unitData.calculatedSpeed.ToString());
	}
	
	/// <summary>
	/// Reuses the Rarity prefab if it is already shown; otherwise it replaces whatever overlay was
	/// there.
	/// </summary>
	protected virtual void DisplayRarity(DataUnitBase unitData)
	{
		if(state != ObjState.Rarity)
		{
			state = ObjState.Rarity;
			if(lastObj != null)
				Destroy(lastObj);
			GenerateObject (ref lastObj, "Prefab/UnitIcon/Rarity", new Vector3(-28f, -42f, -3f));
		}
		
		ImageNumberGenerator numGen = lastObj.GetComponentInChildren<ImageNumberGenerator>();
		if (numGen != null)
			numGen.generate(unitData.rarity.ToString());
		
		ReSortDepth();
	}
	
	protected virtual void DisplayMaxRarity(DataUnitBase unitData)
	{
		if(state != ObjState.MaxRarity)
		{
			state = ObjState.MaxRarity;
			if(lastObj != null)
				Destroy(lastObj);
			GenerateObject (ref lastObj, "Prefab/UnitIcon/MaxRarity", new Vector3(-28f, -42f, -3f));
		}
		
		ImageNumberGenerator numGen = lastObj.GetComponentInChildren<ImageNumberGenerator>();
		if (numGen != null)
			numGen.generate(unitData.maxRarity.ToString());
		
		ReSortDepth();
	}
	protected virtual  void DisplayLevel(DataUnitBase unitData)
	{
		DisplayLevel(unitData.unit_level, unitData.max_unit_level);
	}
	
	/// <summary>
	/// Chooses the max-level badge when level reaches or exceeds maxLevel; for example 50 of 50
	/// shows the badge with no digits, while 49 of 50 shows the number 49.
	/// </summary>
	public void DisplayLevel(int level, int maxLevel)
	{
		bool isMax = level >=maxLevel;
		if(isMax)
			HandleDisplayMaxLevel(ref lastObj);
		else
			HandleDisplayLevel(ref lastObj, level);	
		ReSortDepth();
	}
	
	
	/// <summary>
	/// Callers pass lastObj by reference, so the destroy and regenerate here update that same
	/// field.
	/// </summary>
	protected void HandleDisplayLevel (ref GameObject gameObj, int level)
	{
		if(state != ObjState.Level)
		{
			state = ObjState.Level;
			if(lastObj != null)
				Destroy(gameObj);
			string path = "Prefab/UnitIcon/Level";
			Vector3 pos = new Vector3(-16.5f, -42.53f, -3f);
			GenerateObject (ref gameObj, path, pos);
		}	
		ImageNumberGenerator numGen = gameObj.GetComponentInChildren<ImageNumberGenerator>();
		if (numGen != null)
			numGen.generate(level.ToString());
	}
	
	/// <summary>
	/// The max-level badge is a fixed prefab with no number, so nothing changes when it is already
	/// shown.
	/// </summary>
	protected void HandleDisplayMaxLevel (ref GameObject gameObj)
	{
		if(state != ObjState.MaxLevel)
		{
			state = ObjState.MaxLevel;
			if(lastObj != null)
				Destroy(gameObj);
			string path = "Prefab/UnitIcon/Max Level";
			Vector3 pos = new Vector3(0f, -43f, -3f);
			GenerateObject (ref gameObj, path, pos);
		}
	}
	
	protected virtual void DisplayNothing(DataUnitBase unitData)
	{
		HideAll();
	}
	
	protected virtual void DisplayAttributeOnly(string text)
	{
		if(state != ObjState.Attribute)
		{
			state = ObjState.Attribute;
			Destroy(lastObj);
			GenerateObject (ref lastObj, "Prefab/UnitIcon/Attribute", new Vector3(-28f, -42f, -3f));
		}
		ImageNumberGenerator numGen = lastObj.GetComponentInChildren<ImageNumberGenerator>();
		if (numGen != null)
		{
			
			numGen.generate(text);
			int length = text.Length;
			// Digits move left 6.5 units per character past the first, from a base x of 26; for
			// example "150" has length 3, giving 26 − 13 = 13.
			float value = 26f - ((length - 1) * 6.5f);
			numGen.transform.localPosition = new Vector3(value,0,0);
		}
		ReSortDepth();
	}
	
	/// <summary>
	/// Resetting state to NONE makes the next display of any kind spawn a fresh prefab.
	/// </summary>
	protected virtual void HideAll()
	{
		Destroy(lastObj);
		state = ObjState.NONE;
	}
	
	#region instanced
	
	/// <summary>
	/// Which overlay prefab lastObj currently holds; each handler compares against it to decide
	/// whether to respawn.
	/// </summary>
	private enum ObjState
	{
		NONE,
		Level,
		MaxLevel,
		Rarity,
		MaxRarity,
		Attribute
	}
	
	private const string UNIT_PATH = "Prefab/UnitIcon/";
	private ObjState state; 
	private GameObject	lastObj;
	
	protected Dictionary<string, DisplayData> listDisplayHandler;
	public delegate void DisplayData(DataUnitBase unitData);
	
	protected GameObject curDisplayGameObj;
	protected GameObject nextDisplayGameObj;
	// Use this for initialization 
	protected virtual void Awake()
	{
		Init();
	}
	
	private void Init()
	{
		// A new dictionary is built each time, so calling Init again doesn't hit duplicate-key
		// errors from Add.
		listDisplayHandler = new Dictionary<string, DisplayData>();
		
		listDisplayHandler.Add("calculatedMaxHP", DisplayHP);
		listDisplayHandler.Add("calculatedAttack", DisplayATK);
		listDisplayHandler.Add("calculatedDefense", DisplayDEF);
		listDisplayHandler.Add("calculatedSpeed", DisplaySPD);
		listDisplayHandler.Add("cost", DisplayCost);
		// Four keys, including member_unit_id and element_type, all use the level display.
		listDisplayHandler.Add("member_unit_id", DisplayLevel);
		listDisplayHandler.Add("level", DisplayLevel);
		listDisplayHandler.Add("unit_level", DisplayLevel);
		listDisplayHandler.Add("element_type", DisplayLevel);
		listDisplayHandler.Add("rarity", DisplayRarity);
		listDisplayHandler.Add("maxRarity", DisplayMaxRarity);
	}
	
	/// <summary>
	/// Loads the prefab from Resources and parents it under this transform at unit scale, at the
	/// given local position and on this object's layer; a SpriteRenderer on its root gets the next
	/// sorting order.
	/// </summary>
	private void GenerateObject(ref GameObject record, string path, Vector3 position)
	{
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
	
	/// <summary>
	/// Next sorting order to hand out; ReSortDepth resets it to 10, so orders restart from 10 after
	/// every display update.
	/// </summary>
	private int depth = 10;
	private void ReSortDepth()
	{
		// Includes a renderer on this object itself and, by default, only active ones, so inactive
		// sprites keep their old orders.
		SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		
		depth = 10;
		foreach (SpriteRenderer spriteRenderer in spriteRenderers)
		{
			spriteRenderer.sortingLayerName = "UI";
			spriteRenderer.sortingOrder = depth;
			depth ++;
		}
		// Needs a parent; NGUITools.SetLayer applies the parent's layer to this object and all its
		// children.
		NGUITools.SetLayer(gameObject, transform.parent.gameObject.layer);
	}
	#endregion
}
