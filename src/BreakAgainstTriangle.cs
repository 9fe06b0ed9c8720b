/*
 * When the object named TouwDragger enters this trigger, destroys it, advances the LoaderLogic and
 * plays touwSound.
 */
using UnityEngine;

public class BreakAgainstTriangle : MonoBehaviour
{
	public LoaderLogic LL;

	public AudioClip touwSound;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "TouwDragger")
		{
			Destroy(other.gameObject);
			LL.AddState();
			SoundManager.instance.PlaySingle(touwSound);
		}
	}
}
