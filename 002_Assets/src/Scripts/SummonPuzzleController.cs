/*
 * Builds a four-column grid of puzzle pieces from the draw-box data held in local storage. It
 * compares that grid with the matching sheet in the stored lottery list to find the first changed
 * cell. Once a timer elapses, it broadcasts that cell's index so the piece can play its disappear
 * animation. The timer is armed during init and re-armed whenever the "content_slide_in" animation
 * event arrives. The shared top UI is hidden on Start and shown again on disable.
 */
using UnityEngine;
using System;
using System.Collections;
using Velnelix.ServerAccess;

[RequireComponent(typeof (Velnelix.ServerAccess.MemberLotteryDrawBox))]
public class SummonPuzzleController : MessageBehaviour {
	public const int PUZZLE_INDEX_NONE = -1;

	private const int PUZZLE_STATUS_SHOW = 0;
	private const int PUZZLE_STATUS_HIDE = 1;

	private const string ANIM_LISTEN = "content_slide_in";

	public GameObject puzzleRoot;
	public GameObject prefabPuzzle;

	private DataLotteryList dataLotteryList;
	private DataMemberLotteryDrawBox dataLotteryDrawBox;

	private bool isTimer;
	private float startTime;
	public float timerInterval = 0.5f;

	private int puzzleIndex = PUZZLE_INDEX_NONE;

	protected override void OnAwake()
	{
		Messenger.RegisterListener(new Listener("Anim.Event", gameObject, "onAnimEvent"));
		init();
	}

	private void init()
	{
		dataLotteryDrawBox = LocalStorage<DataMemberLotteryDrawBox>.LoadFromJson();
		dataLotteryList = LocalStorage<DataLotteryList>.LoadFromJson();

		// The index is computed before the pieces are built and stays PUZZLE_INDEX_NONE when
		// nothing differs or no matching sheet exists.
		puzzleIndex = this.getChangedPuzzleIndex();

		isTimer = true;

		initUI();
	}

	private void initUI()
	{
		createPuzzles(dataLotteryDrawBox.item);
	}

	private void hideCommonUiTop()
	{
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"), null);
	}

	private void showCommonUiTop()
	{
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "true"), null);
	}

	private void createPuzzles(DataEventStepSheet puzzleData)
	{
		if (this.prefabPuzzle != null && this.puzzleRoot != null) {
			int index = 0;
			AryPos pos;
			Vector3 pt;
			Vector3 scl;
			GameObject objPuzzle = null;
			Hashtable ht = new Hashtable();
			// Each rule value becomes one piece. A running index maps to a grid cell, and the
			// piece receives that index and value through eventSetupUI.
			foreach (int[] rules in puzzleData.stepsheet_item.sheet.rule) {
				foreach (int rule in rules) {
					pos = puzzleIndexToPos(index);
					objPuzzle = UnityEngine.Object.Instantiate(this.prefabPuzzle) as GameObject;
					pt = objPuzzle.transform.localPosition;
					scl = objPuzzle.transform.localScale;
					// Cells are 127 units apart horizontally and 94 units downward, so index 5
					// (column 1, row 1) sits at (127, -94).
					pt.x = pos.colm*127;
					pt.y = pos.row*-94;
					// Cells already marked 1 in the player's own sheet start at zero scale, so
					// they are invisible.
					if (puzzleData.stepsheet_item.my_sheet[pos.row][pos.colm] == 1) {
						scl.x = 0;
						scl.y = 0;
					}
					objPuzzle.transform.parent = this.puzzleRoot.transform;
					objPuzzle.transform.localPosition = pt;
					objPuzzle.transform.localScale = scl;
					ht.Clear();
					ht.Add("index", index);
					ht.Add("value", rule);
					objPuzzle.SendMessage("eventSetupUI", ht);
					index++;
				}
			}
		}
	}

	private void Start()
	{
		this.hideCommonUiTop();
	}

	private void OnDisable()
	{
		this.showCommonUiTop();
	}

	private void Update()
	{
		this.updateAnimTimer();
	}

	private void updateAnimTimer()
	{
		// Fires once per arming, because isTimer is cleared before the broadcast.
		if (this.isTimer && Time.time - this.startTime >= this.timerInterval) {
			this.isTimer = false;

			Messenger.SendToListeners(new Message("SummonPuzzle.AnimDisappear", this.puzzleIndex.ToString()), null);


		}
	}

	private int getChangedPuzzleIndex()
	{
		int index = 0;
		AryPos pos;

		StepSheet stepSheet = this.getStepSheetFromList();
		int[][] baseArray = null;
		if (stepSheet != null) {
			baseArray = stepSheet.my_sheet;
		}
		if (baseArray == null) {
			return PUZZLE_INDEX_NONE;
		}
		int[][] array = dataLotteryDrawBox.item.stepsheet_item.my_sheet;

		// Walks the list sheet in the same row-major order and returns the first index whose value
		// differs from the draw box's own sheet.
		foreach (int[] rules in baseArray) {
			foreach (int rule in rules) {
				pos = puzzleIndexToPos(index);
				if (rule != array[pos.row][pos.colm]) {
					return index;
				}
				index++;
			}
		}

		return PUZZLE_INDEX_NONE;
	}

	private StepSheet getStepSheetFromList()
	{
		if (dataLotteryList != null & dataLotteryDrawBox != null) {
			foreach (DataLotteryList.DataLottery data in dataLotteryList.items) {
				// Sheets are matched only by event_stepsheet_id, and the first match wins.
				if (data.event_stepsheet.event_stepsheet_id == dataLotteryDrawBox.item.stepsheet_item.event_stepsheet_id) {
					return data.event_stepsheet;
				}
			}
		}
		return null;
	}

	private AryPos puzzleIndexToPos(int index)
	{
		AryPos ret;
		int colmMax = 4;
		int rowMax = 4;
		// Row-major mapping with four columns, so index 6 gives column 2, row 1.
		ret.colm = index % colmMax;
		ret.row = index / colmMax;
		return ret;
	}

	struct AryPos
	{
		public int colm;
		public int row;
	}

	private void onAnimEvent(Message m)
	{
		// Restarts the delay from the current time, so the broadcast follows the slide-in
		// animation by timerInterval seconds.
		if (m.MessageValue == ANIM_LISTEN) {
			this.isTimer = true;
			this.startTime = Time.time;
		}
	}
	
}
