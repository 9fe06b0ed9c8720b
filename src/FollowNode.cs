/*
 * Copies another transform's world position every frame, without smoothing.
 */
using UnityEngine;

public class FollowNode : MonoBehaviour {

	public Transform followObj;

	void Update () {

		transform.position = followObj.position;
	}
}
