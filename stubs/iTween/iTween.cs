// Stand-in for the iTween tweening library, written from its callers: tweens run per frame on a
// component of the target object and call back by name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void Stop(GameObject target)
	{
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
	}
}
