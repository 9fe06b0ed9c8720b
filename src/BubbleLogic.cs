/*
 * Moves a spawned bubble. Before StartFloating it eases toward followObj's height and keeps its x;
 * after that it rises for maxTime seconds and then pops itself. DeactivateBubble is the one
 * teardown path, used both by the timeout and from outside. It frees the ball EBB points to before
 * destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleLogic : MonoBehaviour
{
    public Animator _anim;

    public BubbleCollisionCreator BCC;

    public GameObject bubble;

    public ExtraBallBehaviour_04 EBB;

    public Transform followObj;

    public Vector3 lerpVector;

    Vector3 OriginalPos;

    public GameObject explosionParticle;

    bool floatUp;
    float timeLeft;
    float maxTime = 9;

    public AudioClip destroyBubbleSound;

    float floatUpSpeed = 1.5f;
    float floatSideSpeed = 0.1f;

    private void Start()
    {
        OriginalPos = transform.localPosition;
    }

    public void StartFloating()
    {
        floatUp = true;
        // At 1.5 units up and 0.1 sideways per second over 9 seconds, the bubble climbs 13.5 local
        // units and drifts 0.9.
        timeLeft = maxTime;
    }

    void Update()
    {
        if (floatUp)
        {
            Vector3 newPos = transform.localPosition;
            newPos += new Vector3(floatSideSpeed * Time.deltaTime, floatUpSpeed * Time.deltaTime, 0);
            transform.localPosition = newPos;

            timeLeft -= Time.deltaTime;

            if (timeLeft < 0)
            {
                // DeactivateBubble clears floatUp before its first yield, so this branch fires
                // only once.
                StartCoroutine(DeactivateBubble());
                if (EBB)
                {
                    EBB.GetComponent<BallBehaviour>().Respawn();
                }
            }
        }
        else
        {
            if (followObj)
            {
                lerpVector = new Vector3(transform.position.x, followObj.position.y, 0);
                // The factor is deltaTime times 5, so at 60 frames a second about 8% of the
                // remaining gap closes each frame.
                transform.position = Vector3.Lerp(transform.position, lerpVector, Time.deltaTime * 5);
            }
        }
    }

    public IEnumerator DeactivateBubble()
    {
        CreateParticle();
        _anim.SetBool("GenerateBubble", false);
        _anim.Play("Default");
        bubble.GetComponent<CircleCollider2D>().enabled = false;
        bubble.GetComponent<SpriteRenderer>().enabled = false;
        if (EBB)
        {
            EBB.OutOfBubble();
        }
        floatUp = false;
        yield return new WaitForSeconds(0.1f);
        transform.localPosition = OriginalPos;
        yield return null;
        Destroy(this.gameObject);
    }

    void CreateParticle()
    {
        Instantiate(explosionParticle, bubble.transform.position, Quaternion.identity);
    }
}
