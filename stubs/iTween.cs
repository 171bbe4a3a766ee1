// Stand-in for the iTween animation plug-in: a tween is a component on the tweened object that runs
// over stand-in time, linearly whatever the ease type, and sends onupdate and oncomplete as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	float elapsed, delay, time;
	Func<float, object> at;	// the value or the transform at a share of the way
	Action<object> apply;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static float F(object o) => Convert.ToSingle(o);

	static iTween Add(GameObject target, Hashtable args)
	{
		var t = target.AddComponent<iTween>();
		t.args = args;
		// A speed argument is ignored, whereas iTween derives the duration from it. Without a
		// time, the tween lasts one second, as in iTween.
		t.time = args.Contains("time") ? F(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? F(args["delay"]) : 0f;
		return t;
	}

	static Func<float, object> Lerp(Vector3 from, Vector3 to) =>
		p => new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);

	static Vector3 To(Hashtable args, Vector3 from) => new Vector3(
		args.Contains("x") ? F(args["x"]) : from.x, args.Contains("y") ? F(args["y"]) : from.y, args.Contains("z") ? F(args["z"]) : from.z);

	public static void ValueTo(GameObject target, Hashtable args)
	{
		var t = Add(target, args);
		float from = F(args["from"]), to = F(args["to"]);
		t.at = p => from + (to - from) * p;
		t.apply = v => { if (args.Contains("onupdate")) target.Send((string)args["onupdate"], v, true, false); };
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var t = Add(target, args);
		var tr = target.transform;
		t.at = Lerp(tr.position, To(args, tr.position));
		t.apply = v => tr.position = (Vector3)v;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var t = Add(target, args);
		var tr = target.transform;
		t.at = Lerp(tr.localScale, args.Contains("scale") ? (Vector3)args["scale"] : To(args, tr.localScale));
		t.apply = v => tr.localScale = (Vector3)v;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		var t = Add(target, args);
		var tr = target.transform;
		t.at = Lerp(tr.eulerAngles, To(args, tr.eulerAngles));
		t.apply = v => tr.eulerAngles = (Vector3)v;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float p = time > 0 ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		apply(at(p));
		if (p < 1f) return;
		Destroy(this);
		if (args.Contains("oncomplete")) {
			var target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.Send((string)args["oncomplete"], args["oncompleteparams"], args.Contains("oncompleteparams"), false);
		}
	}
}
