/*
 * Cycles through a set of sprites on one renderer, fading each one out with a TweenAlpha over
 * interval seconds. Sprites are stored by name. Adding a sprite while the object is inactive turns
 * the object on and restarts Run. Removing the last sprite turns the object off and stops the
 * loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Pelsaza.Battle
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class SpriteCarousel : MonoBehaviour
	{
		public SpriteRenderer iconSpriteRenderer;
				
		public Dictionary<string, Sprite> carouselSprites = new Dictionary<string, Sprite> ();

						public float interval = 1f;
		TweenAlpha tweener;
		int currentIndex = 0;

		void Awake(){
			tweener = GetComponent<TweenAlpha> ();
			if (tweener == null) {
				tweener = gameObject.AddComponent<TweenAlpha>();
			}
			tweener.enabled = false;
			tweener.from = 1f;
			tweener.to = 0;
			// The fade duration is copied from interval once, in Awake, so changing interval later
			// does not change the fade.
			tweener.duration = this.interval;
		}

		public IEnumerator Run ()
		{
			if (carouselSprites.Count > 0) {
				tweener.enabled = true;
				tweener.PlayForward ();
				ChangeSprite ();
			}
			yield return new WaitForSeconds (interval);
			currentIndex ++;
			// Run starts itself again after every interval, so it keeps looping until
			// StopAllCoroutines is called.
			yield return StartCoroutine(Run ());
		}

		void ChangeSprite(){
			// The index wraps around. For example, with 3 sprites, index 3 goes back to 0.
			if (currentIndex >= carouselSprites.Count) {
				currentIndex = 0;
			}
			iconSpriteRenderer.sprite = carouselSprites.ElementAt (currentIndex).Value;
		}

		public void Add(Sprite sp){
			// A sprite whose name is already present is ignored.
			if (carouselSprites.ContainsKey (sp.name)) {
				Debug.Log(sp.name + " already exists.");
				return;
			}
			carouselSprites.Add (sp.name, sp);
			Debug.Log ("added: " + sp.name);
			Debug.Log("buff count: " + carouselSprites.Count);
			// The loop is restarted only if the object was inactive. If it is already running, the
			// loop picks up the new sprite when it next changes sprite.
			if (!gameObject.activeSelf) {
				gameObject.SetActive(true);
				this.StopAllCoroutines();
				this.StartCoroutine (Run());
			}
		}

		public void Remove(Sprite sp){
			if (carouselSprites.ContainsKey (sp.name)) {
				carouselSprites.Remove(sp.name);
			}
			if (carouselSprites.Count == 0) {
				gameObject.SetActive(false);
				this.StopAllCoroutines();
			}
		}

		public void RemoveAll(){
			carouselSprites = new Dictionary<string, Sprite> ();
			gameObject.SetActive(false);
			this.StopAllCoroutines();
		}

	}
}
