/*
 * Drives a 2D rigidbody from the WASD keys under a per-level budget of key-held physics steps.
 * Each FixedUpdate applies force first, then sets the cap, then counts held keys and sets
 * stopForce, so a spent budget blocks force from the following step on. The slider shows the count
 * against the cap.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhysicsForPlayer : MonoBehaviour
{
    public Slider forceSlider;

    /// <summary>
    /// Force per second for left, right and down; upward thrust uses a fixed 800 instead.
    /// </summary>
    public float physicsSpeed = 50f;
    public float maxSpeed = 5000;

    public Button restartButton;
    public ParticleSystem smoke;

    public Rigidbody2D rb;

    public float maxForcePerLvl;
    /// <summary>
    /// Grows by one per held movement key in each physics step, even while stopForce is set;
    /// PlayerManager resets it on restart and overwrites it at the finish.
    /// </summary>
    public float forceCounter;
    public float lvl;

    public bool stopForce;

    // Start is called before the first frame update
    void Start()
    {
        lvl = 1;
    }

    void FixedUpdate()
    {
        moveControlls();
        maxForce();
        forceCount();

        forceSlider.value = forceCounter;
        forceSlider.maxValue = maxForcePerLvl;
    }
    void moveControlls()
    {
        if (stopForce == false)
        {
            //forward
            if (Input.GetKey(KeyCode.W))
            {
                createSmoke();
                // Force is added only while velocity is still under the cap, so the last push can
                // carry speed slightly past maxSpeed.
                if (rb.velocity.y <= maxSpeed)
                {
                    // Inside FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step
                    // this adds 16 units of force per step.
                    rb.AddForce(new Vector2(0, 800 * Time.deltaTime));
                }
            }

            //left
            if (Input.GetKey(KeyCode.A))
            {
                createSmoke();
                if (rb.velocity.x >= -maxSpeed)
                {
                    rb.AddForce(new Vector2(-physicsSpeed * Time.deltaTime, 0));
                }
            }

            //back
            if (Input.GetKey(KeyCode.S))
            {
                createSmoke();
                if (rb.velocity.y >= -maxSpeed)
                {
                    rb.AddForce(new Vector2(0, -physicsSpeed * Time.deltaTime));
                }
            }

            //right
            if (Input.GetKey(KeyCode.D))
            {
                createSmoke();
                if (rb.velocity.x <= maxSpeed)
                {
                    rb.AddForce(new Vector2(physicsSpeed * Time.deltaTime, 0));
                }
            }
        }
    }

    void createSmoke()
    {
        smoke.Play();
    }

    void forceCount()
    {
        // Each key is counted on its own, so holding W and D together costs 2 per step and spends
        // the 300 budget in 150 steps.
        if (Input.GetKey(KeyCode.W))
        {
            forceCounter = forceCounter + 1;
        }
        if (Input.GetKey(KeyCode.A))
        {
            forceCounter = forceCounter + 1;
        }
        if (Input.GetKey(KeyCode.S))
        {
            forceCounter = forceCounter + 1;
        }
        if (Input.GetKey(KeyCode.D))
        {
            forceCounter = forceCounter + 1;
        }

        if (forceCounter >= maxForcePerLvl)
        {
            stopForce = true;
        }
        else
        {
            stopForce = false;
        }

    }

    void maxForce()
    {
        //lvl 1 key presses available
       if(lvl == 1)
        {
            maxForcePerLvl = 300;
        }
    }
}
