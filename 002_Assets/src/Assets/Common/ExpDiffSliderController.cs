/*
 * Animates two stacked sliders, one for the current value and one for the new value, so that a
 * change can roll across level boundaries. An ExpDiffSlider.PlayAnim message carrying
 * DataSliderAnim builds a queue of segments for each slider and starts the first segment of each.
 * Update adds frame time per slider and, once animDuration has passed, shifts the next segment. An
 * empty queue stops that slider. Each segment snaps the UISlider to its start value and hands the
 * end value to the SliderHandler.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExpDiffSliderController : MonoBehaviour
{
		public class SliderInfo
		{
				public float sliderValue;
				public int level;
				public bool isImmediately;
		}

		public class DataSliderAnim
		{
				public SliderInfo curValueSlider = new SliderInfo ();
				public SliderInfo newValueSlider = new SliderInfo ();
		}

		/// <summary>
		/// Per-slider playback state; curLevel is the level of the segment now playing and is what
		/// CalcAnimDetails compares each incoming level against.
		/// </summary>
		public class SliderComponentContainer
		{
				public float duration = 0.3f;
				public SliderHandler handler;
				public UISlider ui;
				public bool	playing;
				public float passedTime;
				public ListAnimDetail listAnimDetail = new ListAnimDetail();
				public int curLevel = 1;
				public int orgLevel = 1;
		}

		public class DataAnimDetail
		{
				public float from;
				public float to;
				public int level;
		}

		/// <summary>
		/// FIFO queue of segments: Add appends, and Shift removes and returns the oldest, or null
		/// when empty.
		/// </summary>
		public class ListAnimDetail
		{
				protected List<DataAnimDetail> listAnimDetail = new List<DataAnimDetail>();

				public void Add(float _from, float _to, int _level)
				{
						DataAnimDetail data = new DataAnimDetail();
						data.from	= _from;
						data.to		= _to;
						data.level	= _level;
						listAnimDetail.Add(data);
				}
				public DataAnimDetail Shift()
				{
						if (listAnimDetail.Count > 0)
						{
							DataAnimDetail data = listAnimDetail[0];
							listAnimDetail.RemoveAt(0);
							return data;
						}
						return null;
				}
				
				public void Clear()
				{
					listAnimDetail.Clear();
				}
		}
	
		public SliderHandler curValueSliderHandler;
		public UISlider curValueUISlider;
		/// <summary>
		/// Its alpha is set by PlayNextAnim to 1 while a segment's level equals the current-value
		/// level in the last received data, and to 0 otherwise.
		/// </summary>
		public UISprite spriteCurValueForeground;
	
		public SliderHandler	newValueSliderHandler;
		public UISlider	newValueUISlider;
	
		protected SliderComponentContainer curValueSliderCont	= new SliderComponentContainer();
		protected SliderComponentContainer newValueSliderCont	= new SliderComponentContainer();
	
		protected DataSliderAnim	data;
		protected MessageRegisterHelper		msgRegHelper;
	
		public float animDuration = 0.3f;
	
		private void Awake ()
		{
				// Created here so that OnEnable, which Unity runs after Awake, can register; the
				// container wiring copies the inspector references once, so later changes to those
				// public fields are not picked up.
				msgRegHelper = new MessageRegisterHelper (null);
				InitSliderComponentContainer ();
		}
	
		private void InitSliderComponentContainer ()
		{
				curValueSliderCont.handler = curValueSliderHandler;
				curValueSliderCont.ui = curValueUISlider;
		
				newValueSliderCont.handler = newValueSliderHandler;
				newValueSliderCont.ui = newValueUISlider;
		}

		protected virtual void OnEnable ()
		{
				if (msgRegHelper != null) {
						msgRegHelper.register (new Listener ("ExpDiffSlider.PlayAnim", gameObject, "msgPlayAnim"));
				}
		}

		protected virtual void OnDisable ()
		{
				if (msgRegHelper != null) {
						msgRegHelper.unregisterAll ();
				}
		}

		private void msgPlayAnim (Message msg)
		{
				if (msg is ObjectMessage) {
						ObjectMessage objMsg = (ObjectMessage)msg;
						// The cast throws if obj is not a DataSliderAnim.
						DataSliderAnim _data_SliderAnim = (DataSliderAnim)objMsg.obj;
						data	= _data_SliderAnim;
						// calculation animation details
						CalcAnimDetails(data.curValueSlider, curValueSliderCont);
						CalcAnimDetails(data.newValueSlider, newValueSliderCont);
						// play first animation
						PlayNextAnim (curValueSliderCont);
						// The new-value slider is started second, so its level decides the
						// foreground sprite's alpha at the start.
						PlayNextAnim (newValueSliderCont);
				}
		}
		
		protected virtual void CalcAnimDetails(SliderInfo data, SliderComponentContainer container)
		{
				// Clearing first means a new message drops the rest of a running sequence; a null
				// SliderInfo leaves the queue empty, and the next PlayNextAnim stops that slider.
				container.listAnimDetail.Clear();
				if (data != null)
				{
						if (data.isImmediately)
						{
								// A zero-length segment: the slider jumps to the value and still
								// waits one animDuration.
								container.listAnimDetail.Add(data.sliderValue, data.sliderValue, data.level);
						}
						else if (data.level > container.curLevel)
						{
								// Level up, e.g. curLevel 3, slider at 0.6, target level 4 with
								// value 0.2, gives 0.6 to 1 at level 3 and then 0 to 0.2 at level
								// 4; a jump of several levels still yields just these two
								// segments.
								container.listAnimDetail.Add(container.ui.value, 1f, container.curLevel);
								container.listAnimDetail.Add(0f, data.sliderValue, data.level);
						}
						else if (data.level < container.curLevel)
						{
								// Level down mirrors it: drain to 0 at the old level, then go from
								// 1 down to the target at the new level.
								container.listAnimDetail.Add(container.ui.value, 0f, container.curLevel);
								container.listAnimDetail.Add(1f, data.sliderValue, data.level);
						}
						else
						{
								// Same level: one segment from where the slider now is.
								container.listAnimDetail.Add(container.ui.value, data.sliderValue, container.curLevel);
						}
				}
		}
		protected virtual void PlayNextAnim(SliderComponentContainer container)
		{
				// An empty queue ends playback for this slider by clearing playing.
				DataAnimDetail detail = container.listAnimDetail.Shift();
				if (detail != null)
				{
						// Snapping to from makes each segment begin at its intended point
						// regardless of where the previous goal left the slider.
						container.ui.value	= detail.from;
						container.handler.SetGoalValue(detail.to, 1f);
						container.passedTime	= 0f;
						// Duration is re-read per segment, so a change to animDuration applies
						// from the next segment.
						container.duration	= animDuration;
						container.curLevel		= detail.level;
						// Both sliders call this, so whichever started a segment last sets the
						// shared sprite's alpha; data must be non-null here.
						SetSpriteAlpha(spriteCurValueForeground, (container.curLevel == data.curValueSlider.level ? 1f : 0f));
						container.playing	= true;
				}
				else
				{
						container.playing	= false;	
				}
		}
	
		void Update ()
		{
				UpdateSlider(curValueSliderCont);
		UpdateSlider(newValueSliderCont);
		}
	
		private void UpdateSlider(SliderComponentContainer container)
		{
				if (container.playing)
			{
					// Segments end on elapsed time only; with animDuration 0.3 at 60 fps, the next
					// segment starts after about 18 frames.
					container.passedTime += Time.deltaTime;
					if (container.passedTime >= container.duration)
					{
							PlayNextAnim(container);
				}
			}
		}
	
		private void SetSpriteAlpha(UISprite uiSprite, float alpha)
		{
				// Color is a struct, so it is copied, changed and assigned back.
				if (uiSprite != null) {
						Color _color;
						_color = uiSprite.color;
						_color.a = alpha;
						uiSprite.color = _color;
				}
		}
}
