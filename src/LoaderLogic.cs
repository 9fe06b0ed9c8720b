/*
 * Keeps a progress count and tweens this object's x scale to a preset width over 0.2 s whenever
 * AddState or DecreaseState changes it.
 */
using DG.Tweening;
using UnityEngine;

public class LoaderLogic : MonoBehaviour
{
	private int currentState = 0;

	void Start()
	{
		CheckState();
	}

	void CheckState()
	{
		// Only counts 0 to 5 have a width; any other count, such as 6 after a sixth AddState,
		// starts no tween and leaves the scale as it was.
		switch (currentState)
		{
			case 0:
				transform.DOScaleX(1f, .2f).SetEase(Ease.Linear);

				break;
			case 1:
				transform.DOScaleX(7f, .2f).SetEase(Ease.Linear);
				break;
			case 2:
				transform.DOScaleX(13f, .2f).SetEase(Ease.Linear);
				break;
			case 3:
				transform.DOScaleX(20f, .2f).SetEase(Ease.Linear);
				break;
			case 4:
				transform.DOScaleX(27f, .2f).SetEase(Ease.Linear);
				break;
			case 5:
				transform.DOScaleX(33f, .2f).SetEase(Ease.Linear);
				break;
		}
	}

	public void AddState()
	{
		currentState++;
		CheckState();
	}

	public void DecreaseState()
	{
		currentState--;
		CheckState();
	}
}
