using UnityEngine;

/// <summary>
/// A shot: at start it casts a ray along its facing; a hit scores and leaves the hit effect.
/// </summary>
public class AS_Bullet : MonoBehaviour {

	/// <summary>
	/// The points of this round.
	/// </summary>
	public static int oldPoints;

	public int points = 10;
	public float range = 1000f;
	public GameObject hitEffect;

	void Start () {
		RaycastHit hit;
		if (Physics.Raycast (new Ray (transform.position, transform.forward), out hit, range)) {
			oldPoints += points;
			Instantiate (hitEffect, hit.point, transform.rotation);
		}
		Destroy (gameObject);
	}
}
