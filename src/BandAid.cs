/*
 * Drives a band-aid sprite from how this object is dragged. Each LateUpdate turns the frame's
 * movement into a signed score that plays the Animator forward or backward, or holds it. It also
 * adds that movement to a target that the replacement band-aid follows. ShowNewBandAid swaps in
 * the replacement, sets PutDragOnFollowObj.dragObj to it and advances the LoaderLogic. After that,
 * DragStopped drops the replacement under gravity instead of letting it follow.
 */
using UnityEngine;

public class BandAid : MonoBehaviour
{
	public float FramesForDays;

	public Vector3 bandAidPositionToLerpTo;
	public bool shouldLerp;

	private Vector3 lastPosition;

	public Animator bandAidAnim;

	public Transform newBandAid;

	public LoaderLogic LL;

	private bool newBandAidBool;

	public AudioClip peelOff;
	public AudioClip startSound;
	public AudioClip fallSound;

	private void Awake()
	{
		lastPosition = transform.position;
		bandAidPositionToLerpTo = bandAidAnim.transform.localPosition;
		// Starting at normalized time 0.2 with speed zero freezes the clip on that frame until
		// dragging moves it.
		bandAidAnim.Play("BandAid", 0, .2f);
		bandAidAnim.SetFloat("playSpeed", 0f);
	}

	private void LateUpdate()
	{
		Vector3 movement = transform.position - lastPosition;
		lastPosition = transform.position;

		// Dragging left or up gives a positive value: movement (-0.1, 0.05) gives 0.1 + 0.05 =
		// 0.15, so the clip plays forward, while movement (0.1, 0.1) gives exactly 0 and holds the
		// frame.
		FramesForDays = -1 * movement.x + movement.y;

		if (FramesForDays > 0)
		{
			bandAidAnim.SetFloat("playSpeed", 2.1f);
		}
		else if (FramesForDays < 0)
		{
			bandAidAnim.SetFloat("playSpeed", -2.1f);
		}
		else
		{
			bandAidAnim.SetFloat("playSpeed", 0f);
		}

		bandAidPositionToLerpTo = bandAidPositionToLerpTo + new Vector3(movement.x, movement.y, 0f);

		if (shouldLerp)
		{

			newBandAid.localPosition = Vector3.Lerp(newBandAid.localPosition, bandAidPositionToLerpTo, Time.deltaTime * 9f);
		}
	}

	public void ShowNewBandAid()
	{

		newBandAidBool = true;

		SoundManager.instance.PlaySingle(peelOff);

		newBandAid.gameObject.SetActive(true);
		bandAidAnim.gameObject.SetActive(false);

		GetComponent<PutDragOnFollowObj>().dragObj = newBandAid;
		bandAidPositionToLerpTo = newBandAid.transform.localPosition;
		shouldLerp = true;
		LL.AddState();
	}

	public void DragStarted()
	{
		SoundManager.instance.PlaySingle(startSound);
	}

	public void DragStopped()
	{
		if (newBandAidBool)
		{
			SoundManager.instance.PlaySingle(fallSound);
			newBandAid.GetComponent<Collider2D>().isTrigger = true;
			newBandAid.GetComponent<Rigidbody2D>().gravityScale = 1;
			shouldLerp = false;
		}
	}
}
