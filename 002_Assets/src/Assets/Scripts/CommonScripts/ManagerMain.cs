/*
 * Slides NGUI panels sideways by setting the pixel x offset of every UIAnchor under a panel. The
 * static MoveIn/MoveOut entry points find a panel by name, activate it, make it the incoming right
 * or left panel and raise flg_move. The instance's Update then calls movePNL every frame: it moves
 * the incoming panel toward 0 and the current center panel off screen according to elapsed time,
 * then makes the incoming panel the new pnl_center. All state is static, so only one slide runs at
 * a time, and requests made during a slide are ignored.
 */
using System.Collections.Generic;

using UnityEngine;

using NGUI = NGUITools;
using static VELNELIX;

public class ManagerMain : MonoBehaviour {
	
	/// <summary>
	/// GameObject names, looked up with GameObject.Find and cached in pnl_List.
	/// </summary>
	private const string	PNL_TOP         	= "pnl_top";
	private const string	PNL_QUEST			= "pnl_quest";
	private const string	PNL_QUEST_STAGE		= "pnl_quest_stage";
	private const string	PNL_QUEST_STORY		= "pnl_quest_story";
	private const string	PNL_QUEST_MISSION	= "pnl_quest_mission";
	private const string	PNL_QUEST_COMBO		= "pnl_quest_combo";
	private const string	PNL_QUEST_EVNET_STAGE	= "pnl_quest_event_stage";
	private const string	PNL_QUEST_EVENT_MISSION = "pnl_quest_event_mission";

	/// <summary>
	/// Anchor pixel x offsets: 0 is on screen, and ±700 park a panel off the left or right edge.
	/// </summary>
	private const float 	OFFSET_CENTER	  	= 0;
	private const float 	OFFSET_LEFT			= -700;
	private const float 	OFFSET_RIGHT	  	= 700;
	/// <summary>
	/// Length of a full slide, in the same units as TIMEZONE.getUNIXTIME(); movePNL divides elapsed
	/// time by it to get progress, where 1 means done.
	/// </summary>
	private const float 	move_time			= 500f;
	
	/// <summary>
	/// flg_move is true while a slide runs. flg_back picks the direction: false brings a panel in
	/// from the right and pushes the center left, true brings one in from the left and pushes the
	/// center right.
	/// </summary>
	private	static	bool						flg_move = false;
	private static  bool 						flg_back = false;
	/// <summary>
	/// Cache of panels by name. GameObject.Find only returns active objects, so panels that have
	/// been deactivated can only be found here.
	/// </summary>
	private static  Dictionary<string, GameObject> pnl_List = new Dictionary<string, GameObject>();
	/// <summary>
	/// Panels that were centered before: a forward slide pushes the old center, and a back slide
	/// drops the last entry.
	/// </summary>
	private static  List<GameObject> 			move_queue = new List<GameObject>();
	private static  GameObject 					pnl_center = null;
	private static  GameObject 					pnl_left   = null;
	private static  GameObject 					pnl_right  = null;
	/// <summary>
	/// -1 while idle; MoveIn/MoveOut set it to the slide's start time.
	/// </summary>
	private static  long						move_start_time = -1;
	
	/// <summary>
	/// Positions computed for the current slide; movePNL resets them to the offsets whenever it is
	/// idle.
	/// </summary>
	private static	float						point_x_center;
	private static	float						point_x_left;
	private static	float						point_x_right;
	
	// Use this for initialization
	void Start ()
	{
		point_x_center = OFFSET_CENTER;
		point_x_left   = OFFSET_LEFT;
		point_x_right  = OFFSET_RIGHT;
		
		// Top is placed at center and recorded in move_queue; the other panels are parked at the
		// right offset and deactivated.
		showPanel(PNL_TOP, true);
		hidePanel(PNL_QUEST_STAGE);
		hidePanel(PNL_QUEST_STORY);
		hidePanel(PNL_QUEST_MISSION);
		hidePanel(PNL_QUEST_EVENT_MISSION);
		hidePanel(PNL_QUEST_EVNET_STAGE);
	}
	
	// Update is called once per frame
	void Update ()
	{
		movePNL();
	}
	
	private void showPanel(string name, bool isCenter = false)
	{
		GameObject pnl = GameObject.Find(name);
		
		// Falls back to the cache when Find misses. Otherwise the Find result is recorded under
		// the name.
		if(pnl == null && pnl_List.ContainsKey(name)) {
			pnl = pnl_List[name];
		}
		else {
			pnl_List[name] = pnl;
		}
		
		if(pnl != null) {
			if(isCenter) {
				MoveAnchorOffset(pnl, OFFSET_CENTER);
				move_queue.Add(pnl);
				pnl_center = pnl;
			}
			
			// Activates pnl_center, which is the panel just found only when isCenter is true.
			NGUI.SetActive(pnl_center, true);
		}
	}

	private void hidePanel(string name)
	{
		GameObject pnl = GameObject.Find(name);
		
		if(pnl == null && pnl_List.ContainsKey(name)) {
			pnl = pnl_List[name];
		}
		else {
			pnl_List[name] = pnl;
		}
		
		if(pnl != null) {
			// Parks the panel at the right edge before deactivating it, so a later MoveIn slides
			// it in from there.
			MoveAnchorOffset(pnl, OFFSET_RIGHT);
			
			NGUITools.SetActive(pnl, false);
		}
	}

	private void movePNL()
	{
		if(!flg_move) {
			point_x_center = OFFSET_CENTER;
			point_x_left   = OFFSET_LEFT;
			point_x_right  = OFFSET_RIGHT;
			
			move_start_time = -1;
			return;
		}
		
		// Progress example: elapsed 250 with move_time 500 gives move_sp 0.5. A long divided by a
		// float is float division, so there is no truncation.
		long current_time = TIMEZONE.getUNIXTIME();
		long sp_time	  = current_time - move_start_time;
		
		float move_sp     = sp_time / move_time;
		
		// Applies the positions computed on the previous frame, then checks and advances. The
		// clamped end positions are therefore applied one frame before the slide is detected as
		// finished.
		if(!flg_back) {
			MoveAnchorOffset(pnl_right, point_x_right);
			MoveAnchorOffset(pnl_center, point_x_center);
		}else {
			MoveAnchorOffset(pnl_left  , point_x_left);
			MoveAnchorOffset(pnl_center, point_x_center);
		}
		
		if(!flg_back) {
			// A forward slide ends once the incoming panel reaches 0 or the center panel reaches
			// the left edge.
			if(point_x_right <= 0 || point_x_center <= OFFSET_LEFT) {
				flg_move = false;
				
				// The old center stays active at the left offset and is recorded in history. The
				// right panel becomes center.
				move_queue.Add(pnl_center);
				
				pnl_center = pnl_right;
				pnl_right  = null;
			}
			else {
				// At move_sp 0.5, right = 700 - 350 = 350 and center = -350. At move_sp ≥ 1 they
				// clamp to 0 and -700.
				point_x_right  = OFFSET_RIGHT  - OFFSET_RIGHT  * move_sp;
				if(point_x_right < 0)			point_x_right  = 0;
				
				point_x_center =  OFFSET_CENTER + OFFSET_LEFT  * move_sp;
				if(point_x_center < OFFSET_LEFT)point_x_center = OFFSET_LEFT;
			}
		}else {
			if(point_x_left >= 0 || point_x_center >= OFFSET_RIGHT) {
				flg_move = false;
				
				// Pops the most recent history entry but always keeps at least one.
				if(move_queue.Count > 1)
					move_queue.RemoveAt(move_queue.Count - 1);
				
				pnl_center = pnl_left;
				pnl_left   = null;
			}
			else {
				// Mirror of the forward case: at move_sp 0.5, left = -700 + 350 = -350 and center
				// = 350, clamped to 0 and 700.
				point_x_left   = OFFSET_LEFT   - OFFSET_LEFT  * move_sp;
				if(point_x_left > 0) 				point_x_left   = 0;
				
				point_x_center =  OFFSET_CENTER + OFFSET_RIGHT * move_sp;
				if(point_x_center > OFFSET_RIGHT) 	point_x_center = OFFSET_RIGHT;
			}
		}
	}
	
	/// <summary>
	/// Sets pixelOffset.x on every UIAnchor found by GetComponentsInChildren, which skips inactive
	/// children by default. A null root is ignored.
	/// </summary>
	static public void MoveAnchorOffset(GameObject pnl_root, float x)
	{
		if(pnl_root == null) {
			return;
		}
		
		var test = pnl_root.GetComponentsInChildren<UIAnchor>();
		foreach(UIAnchor tmp in test) {
			tmp.pixelOffset.x = x;
		}
	}
	
	static public void MoveInQuest()
	{
		MoveIn(PNL_QUEST_STAGE);
	}
	
	static public void MoveInTop()
	{
		MoveIn(PNL_TOP);
	}
	
	static public void MoveOutTop()
	{
		MoveOut(PNL_TOP);
	}
	
	static public void MoveInStory()
	{
		MoveIn(PNL_QUEST_STORY);
	}
	
	static public void MoveInStage(int story_id, int area_id)
	{
		MoveIn(PNL_QUEST_STAGE);
	}
	
	static public void MoveBackMap()
	{
		MoveOut(PNL_QUEST_STAGE);
	}
	
	static public void MoveInCombo()
	{
		MoveIn(PNL_QUEST_COMBO);
	}
	
	static public void MoveInEventStage()
	{
		MoveIn(PNL_QUEST_EVNET_STAGE);
	}
	
	static public void MoveOutEventStage()
	{
		MoveOut(PNL_QUEST_EVNET_STAGE);
	}
	
	static public void MoveInEventMission()
	{
		MoveIn(PNL_QUEST_EVENT_MISSION);
	}
	
	static public void MoveInMission(int mission_id)
	{
		MoveIn(PNL_QUEST_MISSION);
	}
	
	// BackButton
	static public void MoveBack()
	{
		if(flg_move) {
			return;
		}
		
		GameObject pnl = null;
		if(pnl == null || pnl_center == pnl) {
			return;
		}
		
		pnl_left = pnl;
		
		flg_back = true;
		flg_move = true;
	}
	
	/// <summary>
	/// Does nothing during a slide, when the panel cannot be found, or when it is already centered.
	/// Otherwise it stamps the start time and queues the panel to come in from the right.
	/// </summary>
	static private void MoveIn(string pnl_name)
	{
		if(flg_move) {
			return;
		}
		
		GameObject pnl = GameObject.Find(pnl_name);
		if(pnl == null && pnl_List.ContainsKey(pnl_name)) {
			pnl = pnl_List[pnl_name];
		}
		
		if(pnl == null || pnl_center == pnl) {
			return;
		}
		
		move_start_time = TIMEZONE.getUNIXTIME();
		
		NGUITools.SetActive(pnl, true);
		
		pnl_right = pnl;
		
		flg_back = false;
		flg_move = true;
	}
	
	/// <summary>
	/// Same checks as MoveIn, but the panel comes in from the left and the center leaves to the
	/// right.
	/// </summary>
	static private void MoveOut(string pnl_name)
	{
		if(flg_move) {
			return;
		}
		
		GameObject pnl = GameObject.Find(pnl_name);
		if(pnl == null && pnl_List.ContainsKey(pnl_name)) {
			pnl = pnl_List[pnl_name];
		}
		
		if(pnl == null || pnl_center == pnl) {
			return;
		}
		
		move_start_time = TIMEZONE.getUNIXTIME();
		
		NGUITools.SetActive(pnl, true);
		
		pnl_left = pnl;
		
		flg_back = true;
		flg_move = true;
	}
}
