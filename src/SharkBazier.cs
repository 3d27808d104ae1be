using UnityEngine;

/// <summary>
/// Keeps the swim animation playing on Myself.
/// </summary>
public class SharkBazier : MonoBehaviour {
	public Transform Myself;
	// Use this for initialization
	void Start () {
		Myself.animation.CrossFade("Swim",0.3f);
	}
	
	// Update is called once per frame
	void Update () {
		Myself.animation.CrossFade("Swim",0.3f);
	}
}
