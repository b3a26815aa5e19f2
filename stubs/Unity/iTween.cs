// Stand-in for the iTween plug-in: MoveTo, RotateTo and ScaleTo run frame by frame on the moved
// object as a component and end exactly on their target; keys are read case-insensitively.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBack }

	string kind, tweenName, oncomplete;
	Hashtable args;
	float elapsed, delay, duration;
	bool begun, local;
	EaseType ease;
	Vector3 from, to;
	Transform looktarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd trailing argument is dropped here without a word, whereas iTween's Hash logs an
		// error and returns null when the argument count is odd.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	/// <summary>
	/// Does nothing in this stub, whereas iTween's Init starts a zero-length tween on the object to
	/// load the plug-in ahead of use.
	/// </summary>
	public static void Init(GameObject target) { }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween t in Tweens(target))
		{
			if (t.tweenName == name) Destroy(t);
		}
	}

	/// <summary>The tweens running on the object itself, not on its children.</summary>
	static iTween[] Tweens(GameObject target) { return target.components.OfType<iTween>().ToArray(); }

	/// <summary>A new tween of the same kind on an object replaces the running one.</summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween t in Tweens(target))
		{
			if (t.kind == kind) Destroy(t);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.tweenName = args["name"] as string;
		tween.oncomplete = args["oncomplete"] as string;
		tween.delay = tween.Number("delay", 0);
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
		tween.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
		tween.looktarget = args["looktarget"] as Transform;
	}

	float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	Vector3 Value
	{
		get
		{
			if (kind == "scale") return transform.localScale;
			if (kind == "rotate") return local ? transform.localRotation.eulerAngles : transform.eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
		set
		{
			if (kind == "scale") transform.localScale = value;
			else if (kind == "rotate" && local) transform.localRotation = Quaternion.Euler(value);
			else if (kind == "rotate") transform.eulerAngles = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin()
	{
		begun = true;
		from = to = Value;
		object whole = args[kind == "move" ? "position" : kind == "scale" ? "scale" : "rotation"];
		if (whole is Vector3) to = (Vector3)whole;
		if (whole is Transform) to = kind == "scale" ? ((Transform)whole).localScale : ((Transform)whole).position;
		to = new Vector3(Number("x", to.x), Number("y", to.y), Number("z", to.z));
		duration = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Number("speed", 1) : Number("time", 1);
	}

	float Ease(float t)
	{
		if (ease == EaseType.spring) return 1 - Mathf.Cos(t * Mathf.PI * 2.5f) * Mathf.Pow(1 - t, 2);
		if (ease == EaseType.easeOutBack)
		{
			const float c = 1.70158f;
			float u = t - 1;
			return 1 + (c + 1) * u * u * u + c * u * u;
		}
		return t;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = duration <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / duration);
		Value = from + (to - from) * Ease(t);
		if (looktarget != null) transform.LookAt(looktarget);
		if (t < 1) return;
		Value = to;
		Destroy(this);
		if (oncomplete != null) gameObject.SendMessage(oncomplete, null);
	}
}
