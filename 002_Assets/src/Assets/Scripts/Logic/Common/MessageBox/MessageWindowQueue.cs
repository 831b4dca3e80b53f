/*
 * Shows queued message windows one at a time. The static constructor attaches the single queue
 * component to the "Message Box" pool object, which must already exist. A coroutine displays each
 * box and waits until its concealment clears isRun before taking the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

namespace MessageBox {
	public class MessageWindowQueue : MonoBehaviour {
		private static MessageWindowQueue instance = null;

		private static Queue<MessageBoxController> boxQueue = null;
		private bool isRunDisplay = false;
		private bool isRun = false;			// 計算目前是否仍有訊息窗口

		static MessageWindowQueue() {
			boxQueue = new Queue<MessageBoxController>();
			GameObject messageQueueComponent = PoolManager.Pools["Message Box"].gameObject;
			instance = messageQueueComponent.AddComponent<MessageWindowQueue>();
		}

		public static void Enqueue(MessageBoxController box) {
			boxQueue.Enqueue(box);
			instance.CheckQueue();
		}

		protected void CheckQueue() {
			if(isRunDisplay == true){
				return;
			}

			isRunDisplay = true;
			StartCoroutine(eDisplay());
		}
		
		IEnumerator eDisplay() {
			while(isRunDisplay){
				ToDisplay(boxQueue.Dequeue());
				
				while(isRun){
					yield return null;
				}
				isRunDisplay = boxQueue.Count > 0;
			}
		}

		private void ToDisplay(MessageBoxController box) {
			isRun = true;
			// This replaces any OnConcealed the caller set on the box.
			box.OnConcealed = () => {
				isRun = false;
			};
			box.Display();
		}
		
	}
}
