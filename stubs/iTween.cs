/*
 * Stand-in for iTween, an outside tweening library that no registry serves: a small working
 * replacement with only the members the game calls. MoveTo puts a tween on the object that moves it
 * frame by frame over game time, eased out along a sine, and at the end sends the oncomplete message
 * to the oncompletetarget.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutSine }

	Hashtable args;
	Vector3[] path;
	bool local;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) { table[args[i]] = args[i + 1]; }
		return table;
	}

	/// <summary>Either "x" (of the position, or of localPosition with "islocal") or a "path" of points.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.local = args["islocal"] is bool local && local;
		tween.path = args["path"] as Vector3[];
		if (tween.path == null)
		{
			var from = tween.local ? target.transform.localPosition : target.transform.position;
			var to = from;
			to.x = Convert.ToSingle(args["x"]);
			tween.path = new[] { from, to };
		}
	}

	void Update()
	{
		this.elapsed += Time.deltaTime;
		float t = Math.Min(1f, this.elapsed / Convert.ToSingle(this.args["time"]));
		float along = (float)Math.Sin(t * Math.PI / 2.0) * (this.path.Length - 1);
		int i = Math.Min((int)along, this.path.Length - 2);
		var point = this.path[i] + (this.path[i + 1] - this.path[i]) * (along - i);
		if (this.local) { this.transform.localPosition = point; } else { this.transform.position = point; }
		if (t < 1f) { return; }

		Destroy(this);
		if (this.args["oncomplete"] is string message)
		{
			((this.args["oncompletetarget"] as GameObject) ?? this.gameObject).SendMessage(message);
		}
	}
}
