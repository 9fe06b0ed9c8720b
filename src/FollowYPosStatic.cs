/*
 * While enabled, eases this object's y toward the target's y each physics step, keeping its x and
 * forcing z to zero.
 */
using UnityEngine;

public class FollowYPosStatic : MonoBehaviour {

	public Transform followObj;

	public Vector3 lerpVector;
	public bool shouldLerp = true;

	public float lerpSpeed = 5;

	void FixedUpdate () {

		if (shouldLerp) {
			lerpVector = new Vector3 (transform.position.x, followObj.position.y, 0);
			transform.position = Vector3.Lerp (transform.position, lerpVector, Time.deltaTime * lerpSpeed);
		} 
	}
}
