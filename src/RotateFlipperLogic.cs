/*
 * Plays one of flipperAudio's first three clips at random and spins the body with a fixed torque.
 */
using UnityEngine;

public class RotateFlipperLogic : MonoBehaviour
{
	public Rigidbody2D RB;

	public AudioClip[] flipperAudio;

	public void AddFlip()
	{
		int rand_num = Random.Range(0, 3);
		SoundManager.instance.PlaySingle(flipperAudio[rand_num]);
		RB.AddTorque(2000f);
	}
}
