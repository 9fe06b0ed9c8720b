/*
 * Lets up to five fingers each drag an object tagged "DragObj" that has a 3D collider, keeping the
 * grab offset and the object's depth. Every array is indexed by the touch's position in
 * Input.touches, so one slot holds one finger's state. A beginning touch picks the object with a
 * sphere cast, moving shifts it, and ending releases it. The object receives DragStarted,
 * IsGettingDragged, StoppedGettingDragged and DragStopped through SendMessage, with no receiver
 * required.
 */
using UnityEngine;

public class DragObject : MonoBehaviour 
{
	private GameObject[] gameObjectTodrag = new GameObject[5]; //the game object to drag
	private Vector3[] GOcenter = new Vector3[5];			   //the center of the game object
	private Vector3[] touchPosition = new Vector3[5];		   //the position on press
	private Vector3[] offset = new Vector3[5];				   //dif between touch and C
	private Vector3[] newGOCenter = new Vector3[5];			   //the new C
	private Vector3[] oldTouchPos = new Vector3[5];			   //touch pos at Condition

	private bool[] draggingMode = new bool[5];				   // if dragging
	private bool[] dragStarted = new bool[5];				   // has draggin startd
	
	private bool[] gettingDraggedBool = new bool[5];		   //is gettind dragged

	private RaycastHit hit;
	private int _touchCount;

	void Update()
	{ 	
		for(int i = 0; i < Input.touches.Length && i < gameObjectTodrag.Length ; i++)
		{
			Touch touch = Input.touches[i];
			
			switch(touch.phase)
	      	{ 
	         	case TouchPhase.Began: 
	         		DisableOldPositions(touch ,i);
				    AssignTouchPositions(touch, i);
	         		break;
	 
	         	case TouchPhase.Moved: 
	            	OnTouchCountChanged(touch, i);
					MoveObject(touch, i);
	            	break;
	 
	         	case TouchPhase.Ended: 
	            	// DragStopped goes to the object the touch picked, moved or not; a touch that picked
	            	// nothing sends nothing.
	            	if(dragStarted[i] || draggingMode[i])
					{
						gameObjectTodrag[i].SendMessage("DragStopped",SendMessageOptions.DontRequireReceiver);
						draggingMode[i] = false; 
					}
					else
					{
						draggingMode[i] = false;
						dragStarted[i] = false;
					}
	            	break;		
	     	}
		}
		// Saved so that OnTouchCountChanged can tell on the next frame whether fingers were added
		// or lifted.
		_touchCount = Input.touchCount;
		
      
   	}

	public void DisableOldPositions(Touch touch , int index)
	{
		gameObjectTodrag[index] = null;
		draggingMode[index] = false;
		dragStarted[index] = false;
		gettingDraggedBool[index] = false;
	}

   	public void AssignTouchPositions(Touch touch , int index)
	{
	  
		Ray ray = Camera.main.ScreenPointToRay(touch.position);
		
		if(Physics.SphereCast (ray , 0.3f , out hit))
		{
			if(hit.collider.CompareTag("DragObj"))
			{
				gameObjectTodrag[index] = hit.collider.gameObject;
				GOcenter[index] = gameObjectTodrag[index].transform.position;
				
				touchPosition[index] = Camera.main.ScreenToWorldPoint(touch.position);
				
				// The offset keeps the grab point under the finger: touching (2,1) on an object at
				// (1.5,1) gives (0.5,0), so moving the touch to (3,2) puts the object at (2.5,2).
				offset[index] = touchPosition[index] - GOcenter[index];
				
				draggingMode[index] = true; 
				
				gameObjectTodrag[index].SendMessage ("DragStarted", SendMessageOptions.DontRequireReceiver);
				
			}
			else
			{
				DisableOldPositions(touch ,index);
			}	
		}
	}

	private void OnTouchCountChanged(Touch touch , int i)
	{
		// When the finger count has changed since the last frame, the touch at index i may belong
		// to another finger, so the object under it is picked again.
		if(Input.touchCount != _touchCount)
		{
			AssignTouchPositions (touch , i);
		}
	}

	private void MoveObject(Touch touch , int i)
	{
		if(draggingMode[i])
		{
			dragStarted[i] = true; 
			
			touchPosition[i] = Camera.main.ScreenToWorldPoint(touch.position);
			
			newGOCenter[i] = touchPosition[i] - offset[i]; 
			
			gameObjectTodrag[i].transform.position = new Vector3(newGOCenter[i].x , newGOCenter[i].y , GOcenter[i].z);
			
			// Compares the new center with the one from the previous move; above 0.015 units the
			// object is reported as dragged, below it as stopped, and each message is sent only
			// when that state flips.
			Vector3 dist = oldTouchPos[i]-newGOCenter[i];
			oldTouchPos[i] = newGOCenter[i];
			if(dist.magnitude > 0.015f)
			{
				if(!gettingDraggedBool[i])
				{
					gettingDraggedBool[i] = true;
					gameObjectTodrag[i].SendMessage ("IsGettingDragged", SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				if(gettingDraggedBool[i])
				{
					gettingDraggedBool[i] = false;
					gameObjectTodrag[i].SendMessage ("StoppedGettingDragged", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public void CancelDrag()
	{
		for(int i = 0; i < Input.touches.Length && i < gameObjectTodrag.Length ; i++)
		{
			if(dragStarted[i] || draggingMode[i])
			{
				gameObjectTodrag[i].SendMessage("DragStopped",SendMessageOptions.DontRequireReceiver);
				draggingMode[i] = false; 
			}
			else
			{
				draggingMode[i] = false;
				dragStarted[i] = false;
			}
		}
	}
	
	
}
