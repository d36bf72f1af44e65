// Stand-in for the iTween tweening library: MoveTo, RotateTo and Stop, linear in scaled time, with onupdate and oncomplete messages.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lives on the tweened object; a new MoveTo (or RotateTo) replaces the one running there.</summary>
public class iTween : MonoBehaviour
{
	class Tween
	{
		public bool rotate;
		public Hashtable args;
		public float time, delay, elapsed;
		public bool running;
		public Vector3 from;
		public Quaternion fromRotation;
	}

	readonly List<Tween> tweens = new List<Tween>();

	/// <summary>To the world "position", or to single "x", "y", "z"; "time", "delay" in seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, false); }

	/// <summary>To the Euler angles in "rotation".</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, args, true); }

	public static void Stop(GameObject target)
	{
		iTween tweener = target.GetComponent<iTween>();
		if (tweener != null)
			tweener.tweens.Clear();
	}

	static void Add(GameObject target, Hashtable args, bool rotate)
	{
		iTween tweener = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tweener.tweens.RemoveAll(t => t.rotate == rotate);
		tweener.tweens.Add(new Tween { rotate = rotate, args = args, time = Number(args, "time", 1), delay = Number(args, "delay", 0) });
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!tweens.Contains(t))
				continue;
			t.elapsed += Time.deltaTime;
			if (t.elapsed < t.delay)
				continue;
			if (!t.running)
			{
				t.running = true;
				t.from = transform.position;
				t.fromRotation = transform.rotation;
			}
			float done = t.time <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.time);
			if (t.rotate)
				transform.rotation = Quaternion.Slerp(t.fromRotation, Quaternion.Euler((Vector3)t.args["rotation"]), done);
			else
				transform.position = Vector3.Lerp(t.from, Destination(t), done);
			Send(t, "onupdate");
			if (done >= 1 && tweens.Remove(t))
				Send(t, "oncomplete");
		}
	}

	static Vector3 Destination(Tween t)
	{
		if (t.args.ContainsKey("position"))
			return (Vector3)t.args["position"];
		Vector3 to = t.from;
		to.x = Number(t.args, "x", to.x);
		to.y = Number(t.args, "y", to.y);
		to.z = Number(t.args, "z", to.z);
		return to;
	}

	/// <summary>To "onupdatetarget" / "oncompletetarget", or else to the tweened object.</summary>
	void Send(Tween t, string callback)
	{
		if (!t.args.ContainsKey(callback))
			return;
		GameObject target = t.args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage((string)t.args[callback]);
	}
}
