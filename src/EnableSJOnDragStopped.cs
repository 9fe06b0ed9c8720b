/*
 * Sets the linked FollowYPos to follow while dragged and to stop following on release.
 */
using UnityEngine;

public class EnableSJOnDragStopped : MonoBehaviour {
    public FollowYPos fYpos;
 
 	private void DragStopped()
	{
		fYpos.shouldLerp = false;
	}
 
	private void DragStarted()
	{
		fYpos.shouldLerp = true;
	}
}
