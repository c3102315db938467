// Replacement for the iTween tweening library, written from the game's calls: ScaleTo, MoveTo and ValueTo
// tween frame by frame as a component on the tweened object; onupdate goes as a message with the current
// value to that object, oncomplete (with oncompleteparams) to oncompletetarget, else to that object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCubic, easeInBack, easeOutBounce }
	public enum LoopType { none, pingPong }

	private Dictionary<string, object> args;
	private char kind;
	private Vector3 from, to;
	private float duration, elapsed;
	private bool paused;

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, 's'); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, 'm'); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, 'v'); }
	public static void Stop(GameObject target) { foreach (var t in target.GetComponents<iTween>()) Destroy(t); }
	public static void Pause(GameObject target) { foreach (var t in target.GetComponents<iTween>()) t.paused = true; }
	public static void Resume(GameObject target) { foreach (var t in target.GetComponents<iTween>()) t.paused = false; }

	private static void Launch(GameObject target, Hashtable args, char kind)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) tween.args[(string)e.Key] = e.Value;
		tween.duration = tween.Number("time", 1);
		tween.from = kind == 's' ? target.transform.localScale : kind == 'm' ? target.transform.position : new Vector3(tween.Number("from", 0), 0);
		// Only x and y are read: a "z" or "delay" argument is ignored here, whereas iTween tweens
		// z and waits out the delay.
		tween.to = kind == 'v' ? new Vector3(tween.Number("to", 0), 0)
			: new Vector3(tween.Number("x", tween.from.x), tween.Number("y", tween.from.y), tween.from.z);
	}

	private float Number(string key, float otherwise) { return args.TryGetValue(key, out var v) ? Convert.ToSingle(v) : otherwise; }
	private object Arg(string key) { return args.TryGetValue(key, out var v) ? v : null; }

	void Update()
	{
		if (paused) return;
		elapsed += Time.deltaTime;
		float p = Math.Min(elapsed / duration, 1);
		bool pingPong = Arg("loopType") is LoopType loop && loop == LoopType.pingPong;
		if (pingPong) p = 1 - Math.Abs(1 - (elapsed / duration) % 2);
		float e = p < 1 ? Ease(Arg("easeType") is EaseType ease ? ease : EaseType.linear, p) : 1;
		var v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z);
		if (kind == 's') transform.localScale = v;
		else if (kind == 'm') transform.position = v;
		else if (Arg("onupdate") is string onUpdate) gameObject.SendMessage(onUpdate, v.x);
		if (p < 1 || pingPong) return;
		Destroy(this);
		if (Arg("oncomplete") is string onComplete)
			((Arg("oncompletetarget") as GameObject) ?? gameObject).SendMessage(onComplete, Arg("oncompleteparams"));
	}

	private static float Ease(EaseType type, float p)
	{
		switch (type)
		{
			case EaseType.easeOutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
			case EaseType.easeInBack: return p * p * (2.70158f * p - 1.70158f);
			case EaseType.easeOutBounce:
				if (p < 1 / 2.75f) return 7.5625f * p * p;
				if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
			default: return p;
		}
	}
}
