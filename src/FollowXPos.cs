/*
 * While lerping is allowed and the ball is inside, eases this object's x toward the target's x
 * with the spring joint on; otherwise the joint is disabled.
 */
using UnityEngine;

public class FollowXPos : MonoBehaviour {

	public Transform followObj;

	public Vector3 lerpVector;
	public bool shouldLerp = true;

	public SpringJoint2D SJ;
	public bool ballIsIn;

	void FixedUpdate () {

		if (shouldLerp && ballIsIn) {
			SJ.enabled = true;
			lerpVector = new Vector3 (followObj.position.x, transform.position.y, transform.position.z);
			transform.position = Vector3.Lerp (transform.position, lerpVector, Time.deltaTime * 10f);
		} else {
			SJ.enabled = false;
		}
	}
}
