/*
 * Keeps up to ten party slide GameObjects in a ring indexed 0 to 9 and animates paging between
 * them. InitParty(Party) creates and draws slide 0 at once. The coroutine overload creates another
 * slide at its off-screen spot and only assigns its party. SlideLeft and SlideRight move currIndex
 * forward or back with wraparound and create the slide if it is missing. They then tween the old
 * slide out and the new one in with TweenPosition, and draw the new one. The editor reads
 * currentSlide to find the selected icon.
 */
using UnityEngine;
using System.Collections;

public class MQPartySliderHandler : MessageBehaviour
{
    public const string SLIDE_TO_RIGHT = "slide_to_right";
    public const string SLIDE_TO_LEFT = "slide_to_left";
    public const string NO_SLIDE = "no_slide";
    

    #region inspector params

    public GameObject partySlidePrefab;
    public UIButton nextButton;
    public UIButton prevButton;

    #endregion

    #region instance vars

    int currIndex;
    /// <summary>
    /// Starts at 1, so oldSlide is slide 1 until the first slide moves it.
    /// </summary>
    int oldIndex = 1;
    GameObject[] slides = new GameObject[10];

    #endregion

    public GameObject currentSlide { get { return slides[currIndex]; } }
    public GameObject oldSlide { get { return slides[oldIndex]; } }


    public void SetCurrIndex(int index) { currIndex = index; }



	public void InitParty(Party party)
	{
		// Always fills index 0; currIndex starts at 0, so currentSlide is this slide afterwards.
		AddSlide(0);
		MQPartySlideHandler pSlideHandler = currentSlide.GetComponent<MQPartySlideHandler>();
		pSlideHandler.transform.parent = gameObject.transform;
		pSlideHandler.transform.localScale = Vector3.one;
		pSlideHandler.SetParty(party);
		StartCoroutine(pSlideHandler.draw());
	}
	

	/// <summary>
	/// パーティ情報を載せた、パーティUI情報生成
	/// </summary>
	public IEnumerator InitParty(int index, Party party)
	{
		AddSlide(index);

		// Yields once before setting up the slide, so each slide's setup finishes in a later
		// frame.
		yield return new WaitForSeconds(0.0f);

		MQPartySlideHandler partySlideHandler = slides[index].GetComponent<MQPartySlideHandler>();
		partySlideHandler.transform.parent = gameObject.transform;
		partySlideHandler.transform.localScale = Vector3.one;
		partySlideHandler.SetParty(party);
	}

	public IEnumerator DrawParty(int index)
	{
		MQPartySlideHandler partySlideHandler = slides[index].GetComponent<MQPartySlideHandler>();
		yield return StartCoroutine(partySlideHandler.draw());
	
	}


	/// <summary>
	/// パーティ情報を載せた、パーティUI情報生成
	/// </summary>
	public void AddSlide(int index)
	{
		GameObject slide = Instantiate(partySlidePrefab, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		
		slide.transform.parent = transform;
		slide.transform.localScale = Vector3.one;
		int startPos = 1350;
		if (index == 0) startPos = 0;
		// Example: index 0 sits at x = 0, index 1 at −(640 + 1350) = −1990, and index 9 at −(5760
		// + 1350) = −7110.
		slide.transform.localPosition = new Vector3(-((index * 640) + startPos), 0f, 0f);
		slides[index] = slide;
	}


	public void HideAllSlides()
	{
		foreach (GameObject slide in slides)
		{
			slide.SetActive(false);
		}
	}


	public IEnumerator SlideLeft(Party party)
	{
		oldIndex = currIndex;
		// Stepping forward from 9 wraps to 0.
		currIndex++;
		if (currIndex >= 10)
			currIndex = 0;

		if (slides[currIndex] == null)
			AddSlide(currIndex);

		// move parties rows
		float duration = 0.4f;
        float screenWidth = -1350;
		// The new slide is placed at x = 1350 and tweens to 0 while the old one tweens to −1350,
		// both over 0.4 seconds.
		currentSlide.transform.localPosition = new Vector3(-screenWidth, 0, 0);
		TweenPosition.Begin(oldSlide.gameObject, duration, new Vector3(screenWidth, 0, 0));
		TweenPosition.Begin(currentSlide.gameObject, duration, Vector3.zero);


		// set the next party being displayed in the left gameobject
		yield return new WaitForSeconds(0.1f);

		MQPartySlideHandler partySlideHandler = currentSlide.GetComponent<MQPartySlideHandler>();
		StartCoroutine(partySlideHandler.draw());

	}


	public IEnumerator SlideRight(Party party)
	{
		oldIndex = currIndex;
		currIndex--;
		// Stepping back from 0 wraps to 9.
		if (currIndex < 0)
			currIndex = 9;

		if (slides[currIndex] == null)
			AddSlide(currIndex);
		// move parties rows
		float duration = 0.4f;
        float screenWidth = -1350;
		// Mirror of SlideLeft: the new slide enters from x = −1350 and the old one leaves toward
		// +1350.
		currentSlide.transform.localPosition = new Vector3(screenWidth, 0, 0);
		TweenPosition.Begin(oldSlide.gameObject, duration, new Vector3(-screenWidth, 0, 0));
		TweenPosition.Begin(currentSlide.gameObject, duration, Vector3.zero);


		// set the next party being displayed in the left gameobject
		yield return new WaitForSeconds(0.1f);

		MQPartySlideHandler partySlideHandler = currentSlide.GetComponent<MQPartySlideHandler>();
		StartCoroutine(partySlideHandler.draw());
	}


	public IEnumerator SlideTo(string direction)
	{
		float duration = 0.4f;
        // Uses a 640 offset and leaves currIndex and oldIndex unchanged. For NO_SLIDE or any other
        // string it does nothing.
        float screenWidth = -640;

		if (direction == SLIDE_TO_LEFT)
		{
			currentSlide.transform.localPosition = new Vector3(-screenWidth, 0, 0);
			TweenPosition.Begin(oldSlide.gameObject, duration, new Vector3(screenWidth, 0, 0));
			yield return new WaitForSeconds(0.0f);
			TweenPosition.Begin(currentSlide.gameObject, duration, Vector3.zero);
		}
		else if (direction == SLIDE_TO_RIGHT)
		{
			currentSlide.transform.localPosition = new Vector3(screenWidth, 0, 0);
			TweenPosition.Begin(oldSlide.gameObject, duration, new Vector3(-screenWidth, 0, 0));
			yield return new WaitForSeconds(0.0f);
			TweenPosition.Begin(currentSlide.gameObject, duration, Vector3.zero);
		}
		else // no slide
		{
			yield break;
		}

	}


}
