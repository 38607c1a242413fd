// Stand-in for iTween (a tween library): Hash, EaseType, and MoveTo and RotateTo, which move or turn an
// object to the x, y and z given (local position with "islocal") over "time" seconds of scaled time,
// one step a frame. Every ease type runs linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo }

	Hashtable args;
	bool rotate, local;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Begin(target, args, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Begin(target, args, true); }

	static void Begin(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.rotate = rotate;
		tween.local = args["islocal"] is bool local && local;
		tween.from = tween.Value;
	}

	Vector3 Value
	{
		get { return rotate ? transform.eulerAngles : local ? transform.localPosition : transform.position; }
		set { if (rotate) transform.eulerAngles = value; else if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1, elapsed / Convert.ToSingle(args["time"]));
		Vector3 v = Value;
		Value = new Vector3(Axis("x", from.x, v.x, t), Axis("y", from.y, v.y, t), Axis("z", from.z, v.z, t));
		if (t >= 1) Destroy(this);
	}

	float Axis(string key, float start, float current, float t)
	{
		return args.ContainsKey(key) ? start + (Convert.ToSingle(args[key]) - start) * t : current;
	}
}
