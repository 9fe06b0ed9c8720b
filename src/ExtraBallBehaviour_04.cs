/*
 * Steers the ball through named trigger and collision zones by pushing BH.RB, switches
 * middleCollider and topCollider along the route, slows the ball in StopZone and carries it inside
 * a bubble. Entering a Bubble trigger freezes the ball and registers this component with that
 * bubble's BubbleLogic, which later calls OutOfBubble to hand the ball back to physics.
 */
using UnityEngine;

public class ExtraBallBehaviour_04 : MonoBehaviour
{
    public BallBehaviour BH;

    public GameObject middleCollider;
    public GameObject topCollider;

    float physicsScaler = 1.4f;
    float physicsStayScaler = 1.15f;

    public bool inStopZone;

    public Vector3 lerpVector;

    public Transform bubble;
    public bool lerpToBubble;

    public AudioClip enterBubble;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "SpeedRight")
        {
            middleCollider.SetActive(false);
            topCollider.SetActive(false);
            // physicsScaler only scales some components: here y becomes -10 × 1.4 = -14 while x
            // stays 675.
            BH.RB.AddForce(new Vector2(675, -10 * physicsScaler));
        }
        if (other.name == "SpeedRight_2")
        {
            middleCollider.SetActive(true);
            BH.RB.AddForce(new Vector2(450, 90 * physicsScaler));
        }
        if (other.name == "StopZone")
        {
            inStopZone = true;
        }
        if (other.name == "Bubble")
        {
            SoundManager.instance.PlaySingle(enterBubble);
            lerpToBubble = true;
            BH.shouldRespawn = false;
            // Zeroing the velocity and going kinematic keeps gravity and forces from pulling the
            // ball away while it lerps toward the bubble.
            BH.RB.velocity = Vector2.zero;
            BH.RB.isKinematic = true;
            bubble = other.transform;
            other.transform.parent.GetComponent<BubbleLogic>().EBB = GetComponent<ExtraBallBehaviour_04>();
        }
    }

    private void FixedUpdate()
    {
        if (inStopZone)
        {
            BH.respawnTime = 1.5f;
            // Each step divides speed by 1.08. From 5 units per second it takes about 81 steps to
            // drop below 0.01, after which respawnTime becomes 0.8 and the ball leaves the zone.
            if (BH.RB.velocity.magnitude > 0.01f)
            {
                BH.RB.velocity = (BH.RB.velocity / 1.08f);
            }
            else
            {
                BH.respawnTime = 0.8f;
                inStopZone = false;
            }
        }
    }

    private void Update()
    {
        if (lerpToBubble)
        {
            // lerpVector keeps the ball's own z, so only x and y follow the bubble.
            lerpVector = new Vector3(bubble.position.x, bubble.position.y, transform.position.z);
            float distance = Vector3.Distance(transform.position, bubble.position);
            float lerpspeed = distance.Remap(0, 4, 0.4f, 10);
            transform.position = Vector3.Lerp(transform.position, lerpVector, Time.deltaTime * lerpspeed);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "SpeedLeftZone")
        {
            // Stay zones push on every physics step for as long as the overlap lasts, scaled by
            // 1.15, so this force is about (-3.68, 1.15).
            BH.RB.AddForce(new Vector2(-3.2f * physicsStayScaler, 1 * physicsStayScaler));
        }
        if (other.name == "SpeedLeftZone2")
        {
            BH.RB.AddForce(new Vector2(-5 * physicsStayScaler, 10 * physicsStayScaler));
        }
        if (other.name == "SpeedRightZone")
        {
            BH.RB.AddForce(new Vector2(5 * physicsStayScaler, 10 * physicsStayScaler));
            middleCollider.SetActive(true);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.name == "TriangleCol")
        {
            BH.RB.AddForce(new Vector2(-250 * physicsScaler, -50 * physicsScaler));
            middleCollider.SetActive(true);
        }
        if (other.collider.name == "SpeedLeft")
        {
            BH.RB.AddForce(new Vector2(-50 * physicsScaler, 5 * physicsScaler));
            topCollider.SetActive(true);
        }
    }

    public void OutOfBubble()
    {
        lerpToBubble = false;
        BH.shouldRespawn = true;
        BH.RB.isKinematic = false;
    }
}
