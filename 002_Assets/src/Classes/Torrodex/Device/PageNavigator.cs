/*
 * Scrolls an NGUI panel page by page over a UIGrid layout, driven by messages. The next, previous,
 * first, last and assign handlers pick a target page, clamp it to 1..maxPage, send "page/max" text
 * to listeners and set a destination offset. Update then moves the panel's local position
 * linearly, from where it stood when the move began to that offset, over pageScrollDuration
 * seconds, and shifts clipRange by the opposite amount. initStartPosInfo must run before any move,
 * because every offset is measured from the panel position and clip it records.
 */
using UnityEngine;
using System;

public class PageNavigator : MessageBehaviour
{
	public int maxPage {get;set;}
	public UIGrid pageUIGrid;
	public UIPanel pagePanel;
	public float pageScrollDuration = 1f;
	private float startTime;
	private float destinationPos;
	/// <summary>
	/// One-shot callback: Update calls it when a move completes and then clears it, so it must be
	/// assigned again before each move whose end should be observed.
	/// </summary>
	public Action OnMoveFinished;

	/// <summary>
	/// startPos and startClip hold the panel position and clip centre for page 1; currentPos is
	/// where the panel stood when the current move began, and it stays fixed while Update
	/// interpolates.
	/// </summary>
	private Vector2 startPos = new Vector2();
	private Vector2 currentPos = new Vector2();
	private Vector2 startClip = new Vector2();
	private bool isReachDestination = true;
	private int pageNumberStartAt = 1;
	public int currentPage = 1;
	
	protected override void OnAwake() {

		// The last argument names the private handler that receives each message, so these strings
		// must match the method names below.
		Messenger.RegisterListener(new Listener("PageNavigator.Next", this.gameObject, "next"));
		Messenger.RegisterListener(new Listener("PageNavigator.Previous", this.gameObject, "previous"));
		Messenger.RegisterListener(new Listener("PageNavigator.FirstPage", this.gameObject, "firstPage"));
		Messenger.RegisterListener(new Listener("PageNavigator.LastPage", this.gameObject, "lastPage"));
		Messenger.RegisterListener(new Listener("PageNavigator.Assign", this.gameObject, "assign"));
		initStartPosInfo();
	}

	private void OnDestroy() {
		Messenger.RemoveListener("PageNavigator.Next", this.gameObject);
		Messenger.RemoveListener("PageNavigator.Previous", this.gameObject);
		Messenger.RemoveListener("PageNavigator.FirstPage", this.gameObject);
		Messenger.RemoveListener("PageNavigator.LastPage", this.gameObject);
		Messenger.RemoveListener("PageNavigator.Assign", this.gameObject);
	}
	
	public void initStartPosInfo() {
		if (pagePanel != null) {
			startPos.x = pagePanel.transform.localPosition.x;
			startPos.y = pagePanel.transform.localPosition.y;
			startClip.x = pagePanel.clipRange.x;
			startClip.y = pagePanel.clipRange.y;
			// One page per child of the panel; with no pagePanel, maxPage keeps whatever value it
			// already had.
			maxPage = pagePanel.transform.childCount;
		}
		currentPos.x = startPos.x;
		currentPos.y = startPos.y;
		this.startTime = 0;
		currentPage = pageNumberStartAt;
	}
	
	public void setPage(int page) {
		this.startTime = Time.time;
		currentPos.x = pagePanel.transform.localPosition.x;
		currentPos.y = pagePanel.transform.localPosition.y;
		this.currentPage = page;
		limitPage();
		// With startTime zeroed, Update measures elapsed time from the start of the game, so once
		// that exceeds pageScrollDuration an assigned page is reached on the next frame without a
		// visible scroll.
		this.startTime = 0;
		this.setDestinationPosition();
	}

	private void limitPage(){
		if(currentPage < pageNumberStartAt) {
			currentPage = pageNumberStartAt;
		}
		if(currentPage > maxPage) {
			currentPage = maxPage;
		}
	}

	private void next(Message m){
		reset();
		caculateCurrentPage();
		// The page is recomputed from where the panel actually is, so Next follows on from a move
		// still in progress rather than from the last target.
		if (currentPage >= maxPage) return;
		currentPage++;
		this.setDestinationPosition();
	}

	private void previous(Message m){
		reset();
		caculateCurrentPage();
		if (currentPage <= pageNumberStartAt) return;
		currentPage--;
		this.setDestinationPosition();
	}

	private void firstPage(Message m){
		reset();
		currentPage = pageNumberStartAt;
		this.setDestinationPosition();
	}

	private void lastPage(Message m){
		reset();
		currentPage = maxPage;
		this.setDestinationPosition();
	}

	private void assign(Message m){
		// int.Parse throws a FormatException for a non-numeric value; out-of-range numbers are
		// clamped by setPage.
		int page = int.Parse(m.MessageValue);
		setPage(page);
	}

	private void setDestinationPosition() {
		updatePageInfo(currentPage);
		// Horizontal pages move the panel left by one cellWidth per page, and vertical pages move
		// it up by cellHeight: with cellWidth 640, startPos.x 0 and page 3, the target x is -1280.
		destinationPos = pageUIGrid.arrangement == UIGrid.Arrangement.Horizontal ? - (pageUIGrid.cellWidth * (currentPage - 1)) + startPos.x :
		pageUIGrid.cellHeight * (currentPage - 1) + startPos.y;
		isReachDestination = false;
	}

	private void reset() {
		this.startTime = Time.time;
		currentPos.x = pagePanel.transform.localPosition.x;
		currentPos.y = pagePanel.transform.localPosition.y;
	}

	private void caculateCurrentPage() {
		// Takes the floor of the distance travelled in cells, plus one: a panel at x -700 with
		// cellWidth 640 gives floor(1.09)+1 = page 2, so a panel partway to a page counts as the
		// earlier one.
		currentPage = pageUIGrid.arrangement == UIGrid.Arrangement.Horizontal ? Mathf.FloorToInt((startPos.x - currentPos.x) / pageUIGrid.cellWidth) + pageNumberStartAt : 
		Mathf.FloorToInt((currentPos.y - startPos.y) / pageUIGrid.cellHeight) + pageNumberStartAt;
		limitPage();
	}

	void Update() {
		if (isReachDestination) return;
		float percent = (Time.time - this.startTime) / pageScrollDuration;
		// Clamping to 1 makes this frame land exactly on destinationPos and ends the move.
		if (percent > 1f) {
			percent = 1f;
            isReachDestination = true;
            if (OnMoveFinished != null)
            {
				OnMoveFinished();
				OnMoveFinished = null;
			}
		}
		float pos = pageUIGrid.arrangement == UIGrid.Arrangement.Horizontal ? currentPos.x : currentPos.y;
		float newPos = Mathf.Lerp(pos, this.destinationPos, percent);

		Vector3 pagePos = pagePanel.transform.localPosition;
		if	(pageUIGrid.arrangement == UIGrid.Arrangement.Horizontal) {
			pagePos.x = newPos;
		} else {
			pagePos.y = newPos;
		}
		pagePanel.transform.localPosition = pagePos;
		Vector4 pageClip = pagePanel.clipRange;
		if (pageUIGrid.arrangement == UIGrid.Arrangement.Horizontal) {
			// Moving the clip centre by the negative of the panel offset keeps the clipped region
			// fixed on screen while the content slides under it.
			pageClip.x = -newPos + startPos.x + startClip.x;
		} else {
			pageClip.y = -newPos + startPos.y + startClip.y;
		}
		pagePanel.clipRange = pageClip;
	}
	
	private void updatePageInfo(int page) {
		// Listeners receive text such as "3/5".
		string pageInfo = page + "/" + maxPage;
		Messenger.SendToListeners(new Message("PageNavigator.UpdatePageInfo", pageInfo), this.gameObject);
	}

	public bool isLastPage() {
		return currentPage == maxPage;
	}
	
	public bool isFirstPage() {
		return currentPage == pageNumberStartAt;
	}
}
