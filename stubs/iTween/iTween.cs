// Stand-in for the iTween animation library: a component on its target that moves, scales or fades it over frames, then sends oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Fade }

	Kind kind;
	Hashtable args;
	float delay;
	float duration;
	Func<float, float> ease;
	bool begun;
	bool finished;
	float elapsed;
	Vector3 from;
	Vector3 to;
	readonly List<Material> fadedMaterials = new List<Material>();
	readonly List<float> alphaFrom = new List<float>();
	float alphaTo;

	/// <summary>Makes the argument table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves the target to "x", "y", "z" (its localPosition when "islocal" is true).</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

	/// <summary>Scales the target to "x", "y", "z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

	/// <summary>Fades the renderers' material alpha of the target and its children to "alpha".</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) return;
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind != kind) continue;
			running.finished = true;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args ?? new Hashtable();
		tween.delay = Number(tween.args, "delay", 0f);
		tween.duration = Number(tween.args, "time", 1f);
		tween.ease = Ease(tween.args["easetype"] as string);
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		object value = args[key];
		return value == null ? fallback : Convert.ToSingle(value);
	}

	bool IsLocal { get { object value = args["islocal"]; return value is bool && (bool)value; } }

	void Update()
	{
		if (args == null || finished) return;
		if (!begun)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(ease(t));
		if (t >= 1f) Finish();
	}

	void Begin()
	{
		begun = true;
		if (kind == Kind.Fade)
		{
			alphaTo = Number(args, "alpha", 0f);
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			{
				if (r.material == null) continue;
				fadedMaterials.Add(r.material);
				alphaFrom.Add(r.material.color.a);
			}
			return;
		}
		from = kind == Kind.Scale ? transform.localScale : (IsLocal ? transform.localPosition : transform.position);
		to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
	}

	void Apply(float eased)
	{
		if (kind == Kind.Fade)
		{
			for (int i = 0; i < fadedMaterials.Count; i++)
			{
				Color c = fadedMaterials[i].color;
				c.a = alphaFrom[i] + (alphaTo - alphaFrom[i]) * eased;
				fadedMaterials[i].color = c;
			}
			return;
		}
		Vector3 value = from + (to - from) * eased;
		if (kind == Kind.Scale) transform.localScale = value;
		else if (IsLocal) transform.localPosition = value;
		else transform.position = value;
	}

	void Finish()
	{
		finished = true;
		Destroy(this);
		string method = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (receiver == null) receiver = gameObject;
		receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The curve named by "easetype"; iTween's default is easeOutExpo.</summary>
	static Func<float, float> Ease(string name)
	{
		const float back = 1.70158f;
		switch ((name ?? "easeOutExpo").ToLowerInvariant())
		{
			case "easeinquart": return t => t * t * t * t;
			case "easeinback": return t => t * t * ((back + 1f) * t - back);
			case "easeoutback": return t => { float u = t - 1f; return u * u * ((back + 1f) * u + back) + 1f; };
			case "easeoutexpo": return t => t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default:
				Debug.LogWarning("iTween: unknown easetype '" + name + "', easeOutExpo used");
				return t => t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
