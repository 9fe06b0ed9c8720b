/*
 * Lets the linked follower lerp only while this object is being dragged.
 */
using UnityEngine;

public class EnableLerpOnDrag : MonoBehaviour {

	public FollowXPos fYpos;

	void DragStopped(){
		fYpos.shouldLerp = false;
	}
	void DragStarted(){
		
		fYpos.shouldLerp = true;
	}
}
