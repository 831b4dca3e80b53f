using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユニットアイコンを使い回すプール。
/// 返されたアイコンはユニットIDごとに保持し、同じユニットのアイコンを優先して使う。
/// </summary>
public class UnitIconRuntimePool : MonoBehaviour
{
	public enum Priority
	{
		Normal,
		High,
	}

	private const string ICON_PREFAB_PATH = "Prefab/UnitIcon/Unit Icon";

	private class Request
	{
		public string unitId;
		public string level;
		public Transform parent;
		public Vector3 position;
		public Vector3 scale;
		public Action<Transform> callback;
	}

	private static UnitIconRuntimePool instance;

	private GameObject iconPrefab;
	private LinkedList<Request> requests = new LinkedList<Request>();
	private Dictionary<string, Stack<Transform>> freeIcons = new Dictionary<string, Stack<Transform>>();
	private bool isProcessing;

	private static UnitIconRuntimePool Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject poolObject = new GameObject("UnitIconRuntimePool");
				DontDestroyOnLoad(poolObject);
				instance = poolObject.AddComponent<UnitIconRuntimePool>();
			}
			return instance;
		}
	}

	public static void GetUnitIcon(string unitId, string level, Transform parent, Vector3 position, Vector3 scale, Action<Transform> callback, Priority priority = Priority.Normal)
	{
		Instance.AddRequest(new Request
		{
			unitId = unitId,
			level = string.IsNullOrEmpty(level) ? "0" : level,
			parent = parent,
			position = position,
			scale = scale,
			callback = callback,
		}, priority);
	}

	public static void GetUnitIcon(string unitId, int level, Transform parent, Vector3 position, Vector3 scale, Action<Transform> callback, Priority priority = Priority.Normal)
	{
		GetUnitIcon(unitId, level.ToString(), parent, position, scale, callback, priority);
	}

	public static void GetUnitIcon(string unitId, int level, Action<Transform> callback, Priority priority)
	{
		GetUnitIcon(unitId, level.ToString(), null, Vector3.zero, Vector3.one, callback, priority);
	}

	/// <summary>
	/// アイコンを先に読み込んでおく。callback が null ならプールに保持する。
	/// </summary>
	public static void GetUnitIcon(string unitId, Action<Transform> callback)
	{
		GetUnitIcon(unitId, "0", null, Vector3.zero, Vector3.one, callback);
	}

	public static void DespawnUnitIcon(Transform icon)
	{
		if (icon == null)
		{
			return;
		}
		UnitIconHandler handler = icon.GetComponent<UnitIconHandler>();
		DespawnUnitIcon(icon.gameObject, handler == null ? null : handler.unitId);
	}

	public static void DespawnUnitIcon(GameObject icon)
	{
		if (icon == null)
		{
			return;
		}
		DespawnUnitIcon(icon.transform);
	}

	public static void DespawnUnitIcon(GameObject icon, string unitId)
	{
		if (icon == null)
		{
			return;
		}
		Instance.Store(icon.transform, unitId);
	}

	private void AddRequest(Request request, Priority priority)
	{
		if (priority == Priority.High)
		{
			requests.AddFirst(request);
		}
		else
		{
			requests.AddLast(request);
		}

		if (!isProcessing)
		{
			isProcessing = true;
			StartCoroutine(ProcessRequests());
		}
	}

	private IEnumerator ProcessRequests()
	{
		while (requests.Count > 0)
		{
			Request request = requests.First.Value;
			requests.RemoveFirst();

			Transform icon = Take(request.unitId);
			if (icon == null)
			{
				continue;
			}

			icon.parent = transform;
			icon.gameObject.SetActive(true);

			UnitIconHandler handler = icon.GetComponent<UnitIconHandler>();
			if (handler != null && (handler.unitId != request.unitId || handler.level != request.level))
			{
				yield return StartCoroutine(handler.setUnitIcon(request.unitId, request.level));
			}

			icon.parent = request.parent != null ? request.parent : transform;
			icon.localPosition = request.position;
			icon.localScale = request.scale;

			if (request.callback != null)
			{
				request.callback(icon);
			}
			else if (request.parent == null)
			{
				Store(icon, request.unitId);
			}
		}
		isProcessing = false;
	}

	private Transform Take(string unitId)
	{
		Stack<Transform> icons;
		if (!freeIcons.TryGetValue(unitId ?? string.Empty, out icons) || icons.Count == 0)
		{
			icons = null;
			foreach (Stack<Transform> others in freeIcons.Values)
			{
				if (others.Count > 0)
				{
					icons = others;
					break;
				}
			}
		}

		while (icons != null && icons.Count > 0)
		{
			Transform icon = icons.Pop();
			if (icon != null)
			{
				return icon;
			}
		}

		if (iconPrefab == null)
		{
			iconPrefab = Resources.Load(ICON_PREFAB_PATH, typeof(GameObject)) as GameObject;
			if (iconPrefab == null)
			{
				Debug.LogWarning("missing resources: " + ICON_PREFAB_PATH);
				return null;
			}
		}
		GameObject iconObject = Instantiate(iconPrefab) as GameObject;
		iconObject.name = iconPrefab.name;
		return iconObject.transform;
	}

	private void Store(Transform icon, string unitId)
	{
		icon.gameObject.SetActive(false);
		icon.parent = transform;

		string key = unitId ?? string.Empty;
		Stack<Transform> icons;
		if (!freeIcons.TryGetValue(key, out icons))
		{
			icons = new Stack<Transform>();
			freeIcons.Add(key, icons);
		}
		if (!icons.Contains(icon))
		{
			icons.Push(icon);
		}
	}
}
