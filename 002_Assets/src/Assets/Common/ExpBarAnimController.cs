/*
 * Plays a queued sequence of experience-bar steps on a separate slider object. A message carrying
 * a SliderAnimations list resets its cursor and starts the first step. Each step may first snap
 * the slider with Slider.SetValue. It then sends Slider.PlayAnim with the goal and maximum to
 * sliderGameObj and starts a TimerBase whose time-up callback advances to the next step. The chain
 * stops when SliderAnimations.next returns null, which it keeps doing until resetIndex is called
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExpBarAnimController : MessageOptionBaseHandler
{
		public GameObject sliderGameObj;
		protected SliderAnimations sliderAnimations = null;
		protected int animIndex = 0;
		protected int curLevel = 0;
		protected int targetLevel = 0;
		protected long remainExp = 0L;
		/// <summary>
		/// Passed unchanged to TimerBase.StartTimer for every step, so each step gets the same wait
		/// before the next one begins.
		/// </summary>
		public float duration = 330f;

		protected override void OnAwake ()
		{
				Messenger.RegisterListener (new Listener (messageName, gameObject, "msgExpBarAnimController"));
		}

		protected void OnDestroy ()
		{
				Messenger.RemoveListener (messageName, gameObject);
		}

		private void msgExpBarAnimController (ObjectMessage objMsg)
		{
				// The explicit cast throws if obj holds some other type, and a null obj skips
				// playback; resetting the cursor lets the same list be replayed from its first
				// step.
				sliderAnimations = (SliderAnimations)objMsg.obj;
				if (sliderAnimations != null) {
						sliderAnimations.resetIndex ();
						nextAnim ();
				}
		}

		private void setupSlider (float currentValue, float maxValue)
		{
				SliderGoalValue sliderGoalValue = new SliderGoalValue ();
				sliderGoalValue.goalValue = currentValue;
				sliderGoalValue.maxValue = maxValue;
				MessageManager.Instance.SendToListeners (new ObjectMessage ("Slider.PlayAnim", sliderGoalValue), sliderGameObj);
		}

		private void startTimer ()
		{
				// Reuses a TimerBase already on this object or adds one, then rebinds OnTimeUp, so
				// a single timer drives the whole chain.
				TimerBase comp = this.gameObject.GetComponent<TimerBase> ();
				if (comp == null) {
						comp = this.gameObject.AddComponent<TimerBase> ();
				}
				if (comp != null) {
						comp.OnTimeUp = onTimed;
						comp.StartTimer (duration);
				}
		}

		private void onTimed ()
		{
				nextAnim ();
		}

		private void nextAnim ()
		{
				SliderAnimations.SliderAnim sliderAnim = sliderAnimations.next ();
				if (sliderAnim != null) {
						// Current has no case, so the slider starts from whatever value it already
						// shows; Immediate with target 30 and max 120 snaps it to 0.25 before the
						// goal message is sent.
						switch (sliderAnim.startFrom) {
						case SliderAnimations.SliderAnim.EnumStartFrom.Full:
								sendSetValue (1f);
								break;
						case SliderAnimations.SliderAnim.EnumStartFrom.Zero:
								sendSetValue (0f);
								break;
						case SliderAnimations.SliderAnim.EnumStartFrom.Immediate:
								sendSetValue (sliderAnim.targetValue, sliderAnim.maxValue);
								break;
						}
						setupSlider (sliderAnim.targetValue, sliderAnim.maxValue);
						startTimer ();
				}
		}

		private float calcValue (float current, float max)
		{
				// Gives the 0 to 1 fraction that Slider.SetValue receives; a max of 0 yields
				// infinity or NaN under float division.
				return current / max;
		}

		private void sendSetValue (float newValue)
		{
				// The value travels as text in a plain Message, produced by float.ToString.
				MessageManager.Instance.SendToListeners (new Message ("Slider.SetValue", newValue.ToString ()), sliderGameObj);
		}

		private void sendSetValue (float current, float max)
		{
				sendSetValue (calcValue (current, max));
		}
}

public class SliderAnimations
{
		/// <summary>
		/// Once set, next returns null without moving index until resetIndex clears it.
		/// </summary>
		protected bool isEnd = false;
		protected List<SliderAnim> anims = new List<SliderAnim> ();
		protected int index = -1;

		public void addAnim (SliderAnim.EnumStartFrom startFrom, float targetValue, float maxValue)
		{
				SliderAnim _anim = new SliderAnim ();
				_anim.startFrom = startFrom;
				_anim.targetValue = targetValue;
				_anim.maxValue = maxValue;
				this.anims.Add (_anim);
		}

		public void resetIndex ()
		{
				index = -1;
				isEnd = false;
		}

		/// <summary>
		/// With two steps, successive calls return step 0, step 1, then null on every later call,
		/// with index left at 2.
		/// </summary>
		public SliderAnim next ()
		{
				if (!isEnd) {
						index++;
						if (index >= 0 && index < anims.Count)
								return anims [index];
						isEnd = true;
				}
				return null;
		}

		public class SliderAnim
		{
				/// <summary>
				/// A SliderAnim built directly rather than through addAnim keeps Current, so it
				/// leaves the slider where it is.
				/// </summary>
				public SliderAnim.EnumStartFrom startFrom = SliderAnim.EnumStartFrom.Current;
				public float targetValue = 0f;
				public float maxValue = 0f;

				public enum EnumStartFrom
				{
						Current,
						Zero,
						Full,
						Immediate
				}
		}
}
