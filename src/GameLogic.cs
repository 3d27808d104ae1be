/*
 * Every tenth frame, the next entry of prefebList is spawned until all are out. Each frame, every
 * spawned object's fraction in percentageList grows by speed, and iTween places it on selectedPath
 * and turns it toward a point speedtoAdded further along.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour {

	internal int count = 0;
	internal GameObject startingPoint;

	public GameObject[] prefebList;
	public float[] percentageList;

	internal float speed = 0.003f;
	internal int nowCreated = 0;
	internal float speedtoAdded = 0.05f;


	public Transform[] selectedPath;

	void Start () {
	}

	void Update () {
		count++;

		if(count % 10 == 0 && nowCreated < prefebList.Length) {

			// The list keeps the spawned instance, so the loop below moves it and not the prefab.
			prefebList[nowCreated] = (GameObject)Instantiate(prefebList[nowCreated], prefebList[nowCreated].transform.position, prefebList[nowCreated].transform.rotation);
			nowCreated++;
		}

		if (nowCreated < 1) {
			return;
		}
		Debug.Log ("Created " + count);
		for (int i = 0; i < nowCreated; i++) {
			// Progress is counted per frame: at 0.003 a fraction goes from 0 to 1 in about 334
			// frames.
			percentageList[i] = percentageList[i] + speed;
			iTween.PutOnPath(prefebList[i], selectedPath, percentageList[i]);
			prefebList[i].transform.LookAt(iTween.PointOnPath(selectedPath, percentageList[i] + speedtoAdded));
		}

	}
}
