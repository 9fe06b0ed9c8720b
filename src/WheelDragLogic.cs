/*
 * Turns circular dragging of this handle into wheel rotation and a pendulum slide. Each LateUpdate
 * compares the handle's local position with the previous frame's. It sorts the step into right
 * (clockwise), left or still from the dominant axis and the handle's side of the centre, then
 * shifts the wheel's target angle by 6 degrees and the pendulum target by 0.1. Once
 * decreasePendelum has brought pendelumAmount to zero, each step also raises inverse, moves maan
 * and zon, and finally starts LoadMap, which ends in the Splash scene.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class WheelDragLogic : MonoBehaviour
{
	public Image black;
	public Transform inverse;
	public Transform maan;
	public Transform zon;


	public Vector2 rotAmount;
	public Vector2 delta;
	private Vector3 _rotation;

	public float currentRot;
	public float maxRot;
	public float currentXpos;
	public float maxXpos;

	public Transform wheelSprite;
	public RotationState currentState;
	public Vector3 initialDragPos;

	public Transform Pendelum;

	public int currentLevelId = 4;
	public Vector2 oldVector2 = Vector2.zero;
	private float currentYpos = -21f;
	private float maxYpos = -21f;

	public int pendelumAmount = 3;

	public AudioClip advance3;
	public AudioClip inverseSound;

	public AudioSource wheelSource;

	private float zonYpos = 4.4f;
	private float maanYpos = -2.4f;

	public AudioClip win;

	public bool canRotate = true;

	public void DragStarted()
	{
		initialDragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// With oldVector2 at zero, the first frame after a grab measures its step from the local
		// origin rather than from the previous drag.
		oldVector2 = Vector2.zero;
		transform.position = new Vector3(initialDragPos.x, initialDragPos.y, transform.position.z);

	}

	public void DragStopped()
	{

	}

	public void decreasePendelum()
	{
		// At zero or below, every call plays advance3 and gives wheelSource inverseSound, and from
		// then on wheel steps also call InverseStuffLeft.
		pendelumAmount--;

		if (pendelumAmount <= 0)
		{
			SoundManager.instance.PlaySingle(advance3);
			wheelSource.clip = inverseSound;
		}
	}

	void LateUpdate()
	{
		if (canRotate)
		{
			Vector2 dragPosOnPlane = new Vector2(transform.localPosition.x, transform.localPosition.y);
			rotAmount = dragPosOnPlane - oldVector2;
			delta = (dragPosOnPlane - oldVector2);
			delta.Normalize();

			float localX = transform.localPosition.x;
			float localY = transform.localPosition.y;

			// Example: a handle at (0, 2) moving to (0.5, 2) gives delta (1, 0); x dominates and y
			// > 0, so the step is right, while the same move at (0, -2) is left. Equal components,
			// including a zero step that normalizes to (0, 0), count as still.
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
			{
				if (localY > 0)
				{
					if(delta.x > 0)
					{
						currentState = RotationState.right;
					}
					else
					{
						currentState = RotationState.left;
					}
				}
				else
				{
					if(delta.x > 0)
					{
						currentState = RotationState.left;
					}
					else
					{
						currentState = RotationState.right;
					}
				}

			}
			else if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y))
			{
					if (localX > 0)
				{
					if (delta.y > 0)
					{
						currentState = RotationState.left;
					}
					else
					{
						currentState = RotationState.right;
					}
				}
				else
				{
					if(delta.y > 0)
					{
						currentState = RotationState.right;
					}
					else
					{
						currentState = RotationState.left;
					}
				}

			}
			else
			{
				currentState = RotationState.still;
			}

			switch (currentState)
			{
				case RotationState.left:
					// Example: 30 left frames add 180 degrees to the target and move the pendulum
					// target by -3.
					maxRot = maxRot + 6f;
					maxXpos = maxXpos - 0.1f;
					if (pendelumAmount<1)
					{
						InverseStuffLeft();
					}

					break;
				case RotationState.right:
					maxRot = maxRot + 6f * -1;
					maxXpos = maxXpos + 0.1f;

					if (pendelumAmount<1)
					{
						InverseStuffLeft();
					}

					break;

				case RotationState.still:

					break;
			}

			// A factor of deltaTime times 7 closes about 12% of the remaining angle per frame at
			// 60 fps, so the wheel eases toward maxRot instead of snapping.
			currentRot = Mathf.Lerp(currentRot, maxRot, Time.deltaTime * 7f);
			Quaternion toRotation = Quaternion.AngleAxis(currentRot, Vector3.forward);

			Vector3 xPos = new Vector3(maxXpos, Pendelum.localPosition.y, Pendelum.localPosition.z);
			Pendelum.localPosition = Vector3.Lerp(Pendelum.localPosition, xPos, Time.deltaTime * 1f);

			wheelSprite.rotation = toRotation;

			// Stored after the move so the next frame's delta covers only that frame's motion.
			oldVector2 = new Vector2(transform.localPosition.x, transform.localPosition.y);

		}
		else
		{
			currentRot = Mathf.Lerp(currentRot, maxRot, Time.deltaTime * 5f);
			Quaternion toRotation = Quaternion.AngleAxis(currentRot, Vector3.forward);

			Vector3 xPos = new Vector3(maxXpos, Pendelum.localPosition.y, Pendelum.localPosition.z);
			Pendelum.localPosition = Vector3.Lerp(Pendelum.localPosition, xPos, Time.deltaTime * 2f);
			wheelSprite.rotation = toRotation;
		}
	}

	private void InverseStuffLeft()
	{
		// currentYpos updates only in the else branch, where it takes inverse's y before the step.
		// Once that value is above -1, later calls ease inverse toward y 0 and start LoadMap.
		if (currentYpos > -1f)
		{
			Vector3 position = new Vector3(inverse.localPosition.x, 0f, inverse.localPosition.z);
			inverse.localPosition = Vector3.Lerp(inverse.localPosition, position, Time.deltaTime * 1);

			StartCoroutine(LoadMap());
		}
		else
		{

			currentYpos = inverse.localPosition.y;
			// maxYpos starts at -21, so 70 steps of 0.3 bring the target to 0. inverse trails it
			// through the 0.5·dt lerp, while maan's target rises and zon's falls by 0.05 per step.
			maxYpos = maxYpos + 0.3f;
			Vector3 position = new Vector3(inverse.localPosition.x, maxYpos, inverse.localPosition.z);
			inverse.localPosition = Vector3.Lerp(inverse.localPosition, position, Time.deltaTime * 0.5f);

			maanYpos = maanYpos + 0.05f;
			Vector3 maanPosition = new Vector3(maan.localPosition.x, maanYpos, maan.localPosition.z);
			maan.localPosition = Vector3.Lerp(maan.localPosition, maanPosition, Time.deltaTime * 0.5f);

			zonYpos = zonYpos - 0.05f;
			Vector3 zonPosition = new Vector3(zon.localPosition.x, zonYpos, zon.localPosition.z);
			zon.localPosition = Vector3.Lerp(zon.localPosition, zonPosition, Time.deltaTime * 0.5f);
		}
	}

	private void InverseStuffRight()
	{

		// Mirrors InverseStuffLeft. While currentYpos is above -21 it eases inverse back toward y
		// -21; otherwise it lowers the target 0.3 and moves maan down and zon up by 0.04.
		if (currentYpos > -21f)
		{
			Vector3 position = new Vector3(inverse.localPosition.x, -21f, inverse.localPosition.z);
			inverse.localPosition = Vector3.Lerp(inverse.localPosition, position, Time.deltaTime * 1);
		}
		else
		{

			currentYpos = inverse.localPosition.y;
			maxYpos = maxYpos - 0.3f;
			Vector3 position = new Vector3(inverse.localPosition.x, maxYpos, inverse.localPosition.z);
			inverse.localPosition = Vector3.Lerp(inverse.localPosition, position, Time.deltaTime * 0.5f);

			maanYpos = maanYpos - 0.04f;
			Vector3 maanPosition = new Vector3(maan.localPosition.x, maanYpos, maan.localPosition.z);
			maan.localPosition = Vector3.Lerp(maan.localPosition, maanPosition, Time.deltaTime * 0.5f);

			zonYpos = zonYpos + 0.04f;
			Vector3 zonPosition = new Vector3(zon.localPosition.x, zonYpos, zon.localPosition.z);
			zon.localPosition = Vector3.Lerp(zon.localPosition, zonPosition, Time.deltaTime * 0.5f);
		}
	}

	private IEnumerator LoadMap()
	{

		// Resetting pendelumAmount to 3 stops wheel steps from calling InverseStuffLeft while the
		// fade and the scene load run.
		pendelumAmount = 3;
		SoundManager.instance.PlaySingle(win);

		yield return new WaitForSeconds(1);

		black.DOColor(new Color(0, 0, 0, 1), 1).SetEase(Ease.Linear);

		var highestLevelId = PlayerPrefs.GetInt("highestLevelId");
		if (highestLevelId <= currentLevelId)
		{
			PlayerPrefs.SetInt("highestLevelId", currentLevelId + 1);
		}

		yield return new WaitForSeconds(1);
		SceneManager.LoadScene("Splash");
	}

	public IEnumerator WheelBounce()
	{
		// Sends the pendulum target back to local x 0, which LateUpdate then eases toward; the
		// coroutine ends after 0.1 s.
		maxXpos = 0;
		yield return new WaitForSeconds(0.1f);
	}

	public IEnumerator ArcBounce()
	{
		maxXpos = 0;
		yield return new WaitForSeconds(0.1f);
	}

	public enum RotationState
	{
		left,
		right,
		still
	}
}
