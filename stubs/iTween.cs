// Replacement for iTween, the free Unity tweening script: Hash, MoveTo, ScaleTo and FadeFrom, linear, written from this game's callers.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { loop }

	string method;
	Hashtable args;
	Vector3 start;
	Color color;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void FadeFrom(GameObject target, Hashtable args) => Launch(target, "fade", args);

	static void Launch(GameObject target, string method, Hashtable args)
	{
		iTween tween = target.components.OfType<iTween>().FirstOrDefault(t => t.method == method) ?? target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.elapsed = 0;
		tween.start = method == "move" ? target.transform.position : target.transform.localScale;
		if (method == "fade")
		{
			tween.color = target.GetComponent<SpriteRenderer>().color;
			tween.Apply(0);
		}
	}

	float Get(string key, float value) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;

	void Apply(float t)
	{
		if (method == "fade")
		{
			Color faded = color;
			faded.a = Get("a", 0) + (color.a - Get("a", 0)) * t;
			GetComponent<SpriteRenderer>().color = faded;
			return;
		}
		// Only x and y are tweened, z is kept, and the tween is always linear; iTween also tweens
		// z and defaults to easeOutExpo.
		Vector3 value = new Vector3(start.x + (Get("x", start.x) - start.x) * t, start.y + (Get("y", start.y) - start.y) * t, start.z);
		if (method == "move")
			transform.position = value;
		else
			transform.localScale = value;
	}

	void Update()
	{
		if (args == null)
			return;
		elapsed += Time.deltaTime;
		float t = Math.Clamp((elapsed - Get("delay", 0)) / Get("time", 1), 0, 1);
		Apply(t);
		if (t == 1 && args.ContainsKey("looptype"))
			elapsed = 0;
		else if (t == 1)
			args = null;
	}
}
