/*
 * On a Ball(Clone) entry, switches FlipperLogic to checkpoint spawning, plays a sound, advances
 * LoaderLogic and destroys this checkpoint.
 */
using UnityEngine;

public class Level_06CheckPoint : MonoBehaviour
{
	public FlipperLogic FL;

	public LoaderLogic LL;

	public AudioClip advance;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "Ball(Clone)")
		{
			FL.checkPointHit = true;

			SoundManager.instance.PlaySingle(advance);

			Destroy(this.gameObject);
			LL.AddState();
		}
	}
}
