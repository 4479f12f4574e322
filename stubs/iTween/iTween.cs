// Stand-in for the iTween tweening library, written from its callers: each tween is an iTween
// component added to its target object; it runs in Update and calls back by name with SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private bool shake;
	private bool stopped;
	private Vector3 start;
	private float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Removes the running tweens of the object, where they stand.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.stopped = true;
			Destroy(tween);
		}
	}

	/// <summary>amount (Vector3), time, oncomplete, oncompletetarget: moves the object randomly
	/// within plus or minus amount around where it stands, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	/// <summary>from, to, time, onupdate, oncomplete, onupdatetarget, oncompletetarget: a linear
	/// float sent to onupdate each frame, to at the end, then oncomplete.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	private static void Launch(GameObject target, Hashtable args, bool shake)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.shake = shake;
		tween.start = target.transform.position;
	}

	private void Update()
	{
		if (stopped)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float time = Convert.ToSingle(args["time"]);
		bool done = elapsed >= time;
		if (shake)
		{
			Vector3 amount = (Vector3)args["amount"];
			Vector3 offset = new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
			transform.position = done ? start : start + offset;
		}
		else
		{
			float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
			Send("onupdate", "onupdatetarget", done ? to : from + (to - from) * elapsed / time);
		}
		if (done)
		{
			stopped = true;
			Destroy(this);
			Send("oncomplete", "oncompletetarget", null);
		}
	}

	private void Send(string key, string targetKey, object value)
	{
		if (args[key] is string method)
		{
			GameObject target = args[targetKey] as GameObject ?? gameObject;
			target.SendMessage(method, value);
		}
	}
}
