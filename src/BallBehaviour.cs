/*
 * The level ball. A Boundary trigger, or resting under velocityRespawn for respawnTime, puts it
 * back at spawnTransform. A DeathZone trigger kills it first: DieAnimation goes to its components
 * with the death sound, and a second later it respawns. Respawn clears its motion, plays the
 * respawn sound and sends Respawned; both messages go only while shouldSendMessage is set.
 * NextLevel plays the win clip, fades the black image in, raises the stored highest level and loads
 * Splash. DisableRB takes the ball out of physics and respawning, so a tween can carry it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BallBehaviour : MonoBehaviour
{
    public Rigidbody2D RB;
    public Transform spawnTransform;

    public float timeLeft;
    public float respawnTime = .8f;
    public float velocityRespawn = 0.05f;
    public bool shouldRespawn = true;
    public bool shouldSendMessage = true;
    private bool death;

    public int currentLevelId;
    public Image black;
    public AudioClip win;

    void Start()
    {
        timeLeft = respawnTime;
    }

    void Update()
    {
        if (shouldRespawn && !death)
        {
            if (Vector2.Distance(RB.velocity, Vector2.zero) < velocityRespawn)
            {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0)
                {
                    Respawn();
                }
            }
            else
            {
                timeLeft = respawnTime;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Boundary"))
        {
            Respawn();
        }

        if (other.CompareTag("DeathZone"))
        {
            StartCoroutine("Die");
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        SoundManager.instance.PlayBallBump();
    }

    private IEnumerator Die()
    {
        if (!death)
        {
            death = true;
            if (shouldSendMessage)
            {
                SendMessage("DieAnimation", SendMessageOptions.DontRequireReceiver);
            }
            SoundManager.instance.PlayBallGenericDeath();
            RB.velocity = Vector2.zero;
            RB.angularVelocity = 0;

            yield return new WaitForSeconds(1f);

            Respawn();
        }
    }

    public void Respawn()
    {
        death = false;
        timeLeft = respawnTime;
        transform.position = spawnTransform.position;
        RB.velocity = Vector2.zero;
        RB.angularVelocity = 0;
        SoundManager.instance.PlayBallRespawn();

        if (shouldSendMessage)
        {
            SendMessage("Respawned", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void DisableRB()
    {
        shouldRespawn = false;
        RB.velocity = Vector2.zero;
        RB.angularVelocity = 0;
        RB.isKinematic = true;
    }

    public void NextLevel()
    {
        StartCoroutine("LoadNextLevel");
    }

    IEnumerator LoadNextLevel()
    {
        SoundManager.instance.PlaySingle(win);

        yield return new WaitForSeconds(1f);

        black.DOColor(new Color(0, 0, 0, 1), 1f).SetEase(Ease.InOutQuad);

        int highestLevelId = PlayerPrefs.GetInt("highestLevelId");
        if (highestLevelId <= currentLevelId)
        {
            PlayerPrefs.SetInt("highestLevelId", currentLevelId + 1);
        }

        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("Splash");
    }
}
