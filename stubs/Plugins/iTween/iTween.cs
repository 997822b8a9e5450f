// Stand-in for the iTween plug-in: a small tween written from its callers. MoveTo moves x and/or
// y in a straight line (the ease type is read and ignored); the punches shake, then restore.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, PunchRotation, PunchScale }

	Kind kind;
	Hashtable args;
	float elapsed, delay, time;
	bool running;
	Vector3 from, amount;
	Quaternion fromRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves the object's x and/or y to the given values over "time" seconds after "delay", replacing a move already running on it.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, Kind.Move, Number(args, "time", 1));
		tween.args = args;
		tween.delay = Number(args, "delay", 0);
	}

	public static void PunchRotation(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.PunchRotation, time).amount = amount;
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.PunchScale, time).amount = amount;
	}

	static iTween Add(GameObject target, Kind kind, float time)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind)
			{
				old.Restore();
				Destroy(old);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = time;
		return tween;
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!running)
		{
			running = true;
			from = kind == Kind.PunchScale ? transform.localScale : transform.position;
			fromRotation = transform.localRotation;
			Send("onstart");
		}
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		if (kind == Kind.Move)
		{
			transform.position = new Vector3(args.ContainsKey("x") ? Mathf.Lerp(from.x, Number(args, "x", 0), t) : transform.position.x,
			                                 args.ContainsKey("y") ? Mathf.Lerp(from.y, Number(args, "y", 0), t) : transform.position.y,
			                                 transform.position.z);
		}
		else
		{
			// A shake that fades out: two swings a second, gone at the end.
			float swing = Mathf.Sin(t * time * 4 * Mathf.PI) * (1 - t);
			if (kind == Kind.PunchScale)
				transform.localScale = from + amount * swing;
			else
				transform.localRotation = fromRotation * Quaternion.Euler(amount.x * swing, amount.y * swing, amount.z * swing);
		}
		if (t >= 1)
		{
			Restore();
			Destroy(this);
			Send("oncomplete");
		}
	}

	void Restore()
	{
		if (running && kind == Kind.PunchScale)
			transform.localScale = from;
		if (running && kind == Kind.PunchRotation)
			transform.localRotation = fromRotation;
	}

	void Send(string key)
	{
		if (args == null || !args.ContainsKey(key))
			return;
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		target.SendMessage((string)args[key]);
	}
}
