/*
 * Base for the message windows shown here. It finds or creates the "Message Box" spawn pool. On
 * Display it despawns whatever the pool holds, then spawns a base window and the template named by
 * templateName. It builds the layout and WindowSetting through overridable hooks and hands both to
 * the template's MessageBoxView. When that view's exit tween ends, OnHandlerConcealed despawns the
 * pool again and raises OnConcealed.
 */
using System;
using UnityEngine;
using MessageBox;
using PathologicalGames;

namespace MessageBox {
	/// <summary>
	/// 訊息窗顯示控制類別, 是訊息窗的基礎建構類別。
	/// </summary>
	public abstract class MessageBoxController {
		
		#region Variables
		protected SpawnPool pool;
		
		protected Transform messagePoolPrefab;
		
		protected Transform messageBox;
		
		protected Transform messageRoot;
		
		protected Transform templatePoolPrefab;
		
		protected Transform template;
		
		protected MessageBoxView handler;

		protected WindowSetting setting;

		/// <summary>
		/// 訊息窗的佈局。
		/// </summary>
		/// <value>The layout.</value>
		public MessageLayout layout { get; set; }

		/// <summary>
		/// 關閉訊息窗時所觸發的方法。煩請勿加入直接操作 <see cref="MessageBoxController" /> 的方法，而會造成問題。
		/// </summary>
		/// <value>When concealed call.</value>
		public Action OnConcealed;
		
		/// <summary>
		/// 訊息視窗自動計算時的最大寬度。
		/// </summary>
		/// <value>The width of the backgond.</value>
		public int backgroundWidth = 588;
		
		/// <summary>
		/// 訊息視窗自動計算時的最大高度。
		/// </summary>
		/// <value>The height of the backgond.</value>
		public int backgroundHeight = 260;
		#endregion
		
		
		#region Methods
		/// <summary>
		/// Reuses the pool if PoolManager already holds one named "Message Box"; otherwise the pool
		/// is instantiated from Resources by the first controller constructed.
		/// </summary>
		public MessageBoxController() {
			if (!PoolManager.Pools.TryGetValue ("Message Box", out pool)) {
				GameObject prefab = Resources.Load("Prefab/Pools/Message Box Pool") as GameObject;
				GameObject poolObject = GameObject.Instantiate(prefab) as GameObject;
				poolObject.name = "MessageBoxPool";
				DaemonManager.Add(poolObject);
				pool = poolObject.GetComponent<SpawnPool>();
			}
		}

		protected virtual string templateName {
			get {
				return string.Empty;
			}
		}

		/// <summary>
		/// 取得生成訊息窗會使用到的節點。
		/// </summary>
		protected virtual void SetupPoolReference() {
			// Looked up on every Spawn so the subclass's templateName is used; an unknown name
			// leaves the prefab reference null.
			pool.prefabs.TryGetValue ("Message Box Base", out messagePoolPrefab);
			pool.prefabs.TryGetValue (templateName, out templatePoolPrefab);
		}

		/// <summary>
		/// 重置相關節點。
		/// </summary>
		protected virtual void Reset() {
			pool.DespawnAll ();
			
			if (messageBox != null) {
				messageBox.parent = pool.transform;
			}
		}

		/// <summary>
		/// 生成訊息窗。
		/// </summary>
		public virtual void Display() {
			// Clearing the pool first means a new Display replaces any window this pool still
			// shows rather than stacking on it.
			pool.DespawnAll ();
			Spawn ();
			SetupMessageBoxContent ();
			
			handler.Display (true);
		}

		/// <summary>
		/// 生成訊息窗。
		/// </summary>
		protected virtual void Spawn() {
			SetupPoolReference ();
			
			pool.gameObject.SetActive (true);
			messageBox = pool.Spawn (messagePoolPrefab);
			messageBox.localPosition = new Vector3 (10, 0, 100);
			
			messageRoot = messageBox.GetComponentInChildren<UIPanel> ().transform;
			
			template = pool.Spawn (templatePoolPrefab, messageRoot);
			template.transform.localScale = Vector3.one;
			template.transform.localPosition = new Vector3 (1000, 0, 0);
			
			handler = template.GetComponent<MessageBoxView> ();
		}
		
		protected virtual void SetupMessageBoxContent() {
			// A layout assigned by the caller before Display is used as is; the default is built
			// only when none was given.
			if (layout == null) {
				GenerateDefaultLayout ();
			}
			GenerateWindowSetting ();
			
			handler.SetupLayout (layout, setting);
			// Cleared after use, so a later Display of the same controller builds a fresh default
			// layout unless a new one is assigned.
			layout = null;
			handler.OnExit += OnHandlerConcealed;
		}

		/// <summary>
		/// 產生預設佈局。
		/// </summary>
		protected virtual void GenerateDefaultLayout() {
			Normal normalLayout = MessageLayoutTool.Generate (ELayout.Normal) as Normal;
			normalLayout.contentLabel.text = string.Empty;
			normalLayout.contentLabel.width = 810;
			layout = normalLayout;
		}

		/// <summary>
		/// 產生相關設定。
		/// </summary>
		protected virtual void GenerateWindowSetting() {
			setting = new WindowSetting ();
			setting.backgoundWidth = backgroundWidth;
			setting.backgoundHeight = backgroundHeight;
		}

		protected virtual void OnHandlerConcealed () {
			Reset ();
			if (OnConcealed != null) {
				OnConcealed.Invoke ();
			}
		}
		
		#endregion
	}
}
