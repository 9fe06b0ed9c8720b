/*
 * Turns horizontal dragging of this handle into movement of the sun. LateUpdate keeps the handle
 * between minXPos and maxXPos. MoveSunUpdate then adds each frame's x movement to the sun's target
 * position and to a matching z rotation, and eases the sun toward both. The sun's x sets the door
 * sprite's sorting order and whether rotation applies. The first time the sun reaches x -1 the
 * LoaderLogic advances once, and sunLight stays hidden while the sun is there.
 */
using DG.Tweening;
using UnityEngine;

public class MoveSun : MonoBehaviour
{
	public Collider2D sunLight;
	public SpriteRenderer doorBlackSprite;
	public float maxXPos;
	public float minXPos;

	public bool shouldLerp;
	private bool shouldRot;

	private Vector3 lastPosition;
	private bool firstLoadState = true;

	public Transform sunObject;

	public Vector3 SunPositionToLerpTo;
	public Vector3 SunRotationToLerpTo;

	public LoaderLogic LL;

	public float threshhold;

	private void Awake()
	{
		lastPosition = transform.position;
		SunPositionToLerpTo = sunObject.position;
		SunRotationToLerpTo = sunObject.localEulerAngles;
	}

	private void LateUpdate()
	{
		if (transform.position.x >= maxXPos)
		{
			// Puts the handle 0.1 back inside the limit at the sun's height; shouldLerp is left as
			// it was.
			transform.position = new Vector3(maxXPos - .1f, sunObject.position.y, 0f);
		}

		else if (transform.position.x <= minXPos)
		{
			transform.position = new Vector3(minXPos + .1f, sunObject.position.y, 0f);
		}
		else
		{
			shouldLerp = true;
		}

		if (sunObject.position.x <= 1.24)
		{
			shouldRot = false;
			doorBlackSprite.sortingOrder = 0;
		}
		else
		{
			shouldRot = true;
			doorBlackSprite.sortingOrder = -6;
		}

		if (sunObject.position.x <= -1f)
		{
			if (firstLoadState)
			{
				LL.AddState();
				firstLoadState = false;
			}

			sunLight.gameObject.SetActive(false);
		}

		else
		{
			sunLight.gameObject.SetActive(true);
		}

		MoveSunUpdate();
	}

	private void MoveSunUpdate()
	{
		Vector3 movement = transform.position - lastPosition;
		lastPosition = transform.position;


		SunPositionToLerpTo = SunPositionToLerpTo + new Vector3(movement.x, 0f, 0f);
		// Each unit of handle x becomes -17.6 degrees of z rotation, so moving right by 0.5 turns
		// the target 8.8 degrees clockwise.
		SunRotationToLerpTo = SunRotationToLerpTo + new Vector3(0f, 0f, movement.x * -17.6f);

		if (shouldLerp)
		{
			sunObject.position = Vector3.Lerp(sunObject.position, SunPositionToLerpTo, Time.deltaTime * 10f);
			if (shouldRot)
			{

				Quaternion toRotation = Quaternion.Euler(SunRotationToLerpTo);
				sunObject.rotation = Quaternion.Lerp(sunObject.rotation, toRotation, Time.deltaTime * 10f);
				transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, Time.deltaTime * 10f);
			}
		}
	}

	private void DragStopped()
	{
		// Releasing at or left of threshhold tweens the handle to minXPos over 0.5 s; releasing
		// further right leaves it where it is.
		if (transform.position.x <= threshhold)
		{
			transform.DOMoveX(minXPos, .5f).SetEase(Ease.Linear);
		}
	}
}
