/*
 * Passes 3D trigger entries from two named colliders on to SL's AddCount and ChangeBlock.
 */
using UnityEngine;

public class SpinCounter : MonoBehaviour
{
	public SpinnerLogic SL;

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "SpinCounterCollider")
		{
			SL.AddCount();
		}

		if (other.name == "SpinChangerCollider")
		{
			SL.ChangeBlock();
		}
	}
}
