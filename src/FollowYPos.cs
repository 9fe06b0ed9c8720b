/*
 * In each physics step, while shouldLerp is set, the spring stiffness is zeroed and this object
 * eases toward followObj's height, keeping its parent's x and z. Otherwise the stiffness is set to
 * 40.
 */
using UnityEngine;

public class FollowYPos : MonoBehaviour {
    public bool shouldLerp = true;
    public Transform followObj;
    public Vector3 lerpVector;
    public SpringJoint SJ;

    private void FixedUpdate()
	{
		if (shouldLerp) 
		{
			SJ.spring = 0;
			lerpVector = new Vector3(transform.parent.position.x, followObj.position.y, transform.parent.position.z);
			transform.position = Vector3.Lerp(transform.position, lerpVector, Time.deltaTime * 10);
		} else {
			SJ.spring = 40;
		}
	}
}
