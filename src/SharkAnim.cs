/*
 * Moves this object toward a target at Speed units per second on its own height, replaying a
 * "Swim" crossfade on Myself every frame.
 */
using UnityEngine;

public class SharkAnim : MonoBehaviour {
	public Transform Myself;
	public float Speed = 3;
	public GameObject goal;
	public Vector3 targetPosition;
	public int timethink;
	// Use this for initialization
	void Start () {
		if (Myself != null) {
			Myself.animation.CrossFade("Swim",0.3f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Myself != null) {
			Myself.animation.CrossFade("Swim",0.3f);
		}
		// For the first timethink frames targetPosition keeps its inspector value; after that it
		// follows goal.
		if (timethink <= 0) {
			targetPosition =  goal.transform.position;
		} else {
			timethink--;
		}
		// Pinning y keeps movement horizontal.
		targetPosition.y = transform.position.y;
		transform.position = Vector3.MoveTowards(transform.position,targetPosition,Time.deltaTime * Speed);
	}
}
