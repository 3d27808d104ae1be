// Replacement of the iTween tween library (not the library): the calls the game makes, tweening
// for real, frame by frame in scaled time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutElastic }

	private Vector3 from;
	private Vector3 to;
	private float time;
	private float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Animates localScale to "x", "y" over "time" seconds with an elastic ease-out; a newer
	/// scale tween on the same object replaces the running one.
	/// </summary>
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		iTween running = target.GetComponent<iTween> ();
		if (running != null)
			Destroy (running);
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.localScale;
		tween.to = new Vector3 ((float)args["x"], (float)args["y"], tween.from.z);
		tween.time = (float)args["time"];
	}

	private void Update ()
	{
		elapsed += Time.deltaTime;
		float t = elapsed >= time ? 1 : elapsed / time;
		float eased = t == 1 ? 1 : System.MathF.Pow (2, -10 * t) * System.MathF.Sin ((t - 0.075f) * 2 * System.MathF.PI / 0.3f) + 1;
		transform.localScale = from + (to - from) * eased;
		if (t == 1)
			Destroy (this);
	}

	public static void PutOnPath (GameObject target, Transform[] path, float percent)
	{
		target.transform.position = PointOnPath (path, percent);
	}

	/// <summary>
	/// The point at that fraction (0 to 1) of the path's length, through its nodes in order.
	/// </summary>
	public static Vector3 PointOnPath (Transform[] path, float percent)
	{
		float length = 0;
		for (int i = 1; i < path.Length; i++)
			length += (path[i].position - path[i - 1].position).magnitude;
		float left = System.Math.Clamp (percent, 0, 1) * length;
		for (int i = 1; i < path.Length; i++) {
			Vector3 step = path[i].position - path[i - 1].position;
			if (left <= step.magnitude && step.magnitude > 0)
				return path[i - 1].position + step * (left / step.magnitude);
			left -= step.magnitude;
		}
		return path[path.Length - 1].position;
	}
}
