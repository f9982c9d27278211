/*
 * Controls a 2D character. Keyboard axes set flags that the physics step turns into sprite flips,
 * moves and jump forces. Touching an object named Area marks the character grounded. A DieCollider
 * tag hides the sprite and plays an explosion, and the scene reloads once that explosion ends.
 * Five idle seconds start a sleep animation and show a canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Reads raw input in Update and applies movement and jumps in FixedUpdate; the left, right and
/// jumpRequested flags carry intent between the two loops.
/// </summary>
public class Player : MonoBehaviour
{
    public float MoveSpeed;
    /// <summary>
    /// Jump multiplies this by 10 before applying it as an upward force.
    /// </summary>
    public float JumpForce;
    public bool PC;
    /// <summary>
    /// Set by contact with an object named Area. Only while it is true can a jump be requested or
    /// jumpHeld be released.
    /// </summary>
    bool grounded;
    bool left;
    bool right;
    bool jumpRequested;
    bool jumpHeld;
    Rigidbody2D rig;
    /// <summary>
    /// Starting x scale, cached in Start, whose sign Left and Right set to face the sprite.
    /// </summary>
    float scalex;
    public GameObject boom;
    /// <summary>
    /// Set on death. It stops all input handling in Update and all movement in Left and Right.
    /// </summary>
    bool isEnd;
    public AudioClip jumps;
    public AudioClip deaths;
    public AudioSource PlayerS;
    /// <summary>
    /// Seconds with no key held. It is zeroed only by move or jump input.
    /// </summary>
    public float pauseTime;
    public GameObject canv;
    /// <summary>
    /// Starting x scale of the canvas, whose sign Sleep matches to the player's facing.
    /// </summary>
    float startScale;
    public GameObject Eye;
    void Start()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        scalex = transform.localScale.x;
        startScale = canv.transform.localScale.x;
    }
    void Update()
    {
        Debug.Log(Input.GetAxisRaw("Vertical"));
        if (PC == true && isEnd == false)
        {
            // Right stays true only when the axis reaches 0.8: a value of 0.5 sets it and then
            // clears it in the same frame, while 1 leaves it set.
            if (Input.GetAxisRaw("Horizontal") > 0f)
            {
                pauseTime = 0f;
                right = true;
            }
            if (Input.GetAxisRaw("Horizontal") < 0.8f)
            {
                right = false;
            }
            // Left mirrors this and needs -0.8 or less.
            if (Input.GetAxisRaw("Horizontal") < 0f)
            {
                pauseTime = 0f;
                left = true;
            }
            if (Input.GetAxisRaw("Horizontal") > -0.8f)
            {
                left = false;
            }
            // jumpHeld stays true while up is held, so holding up gives one jump rather than one per
            // frame; it resets only once up is released while grounded.
            if (Input.GetAxisRaw("Vertical") > 0f && grounded == true && jumpHeld == false)
            {
                pauseTime = 0;
                jumpRequested = true;
                jumpHeld = true;
            }
            // Releasing up on the ground also drops a request that FixedUpdate has not yet
            // consumed.
            if (Input.GetAxisRaw("Vertical") <= 0f && grounded == true)
            {
                jumpRequested = false;
                jumpHeld = false;
            }
            // Once past 5 seconds, Sleep is called again on each later idle frame until move or
            // jump input zeroes pauseTime.
            if (Input.anyKey == false)
            {
                pauseTime = pauseTime + Time.deltaTime;
                if (pauseTime > 5f)
                {
                    Sleep();

                }

            }
            // Any key leaves the sleep state: it hides the canvas, shows Eye with a fixed tint and
            // stops the animation.
            if (Input.anyKey == true)
            {
                canv.SetActive(false);
                Eye.SetActive(true);
                Eye.gameObject.GetComponent<SpriteRenderer>().color = new Color32(229, 229, 229, 225);
                gameObject.GetComponent<Animation>().Stop();

            }



        }
    }
    void Sleep()
    {
        canv.SetActive(true);
        // The canvas x scale takes the sign of the player's facing, and y and z are set to a fixed
        // value.
        if (transform.localScale.x < 0f)
        {
            gameObject.GetComponent<Animation>().Play("Sleep");
            canv.transform.localScale = new Vector3(-startScale, 0.006586685f, 0.006586685f);
        }
        else
        {
            gameObject.GetComponent<Animation>().Play("Sleep");
            canv.transform.localScale = new Vector3(startScale, 0.006586685f, 0.006586685f);
        }
    }
    void FixedUpdate()
    {
        if (left == true)
        {
            Left();
        }

        if (right == true)
        {
            Right();

        }
        // jumpRequested is cleared before Jump so that one request gives one impulse.
        if (jumpRequested == true)
        {
            jumpRequested = false;
            Jump();
        }
        // The sprite is hidden only by the death branch of OnCollisionEnter2D. Once the boom
        // animation has also stopped, the player is destroyed and the active scene is reloaded by
        // name.
        if (gameObject.GetComponent<SpriteRenderer>().enabled == false && boom.GetComponent<Animation>().isPlaying == false)
        {
            Destroy(gameObject);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {

        // Ground is recognised by object name, not tag. Stay keeps grounded true during contact
        // and Exit clears it.
        if (col.gameObject.name == "Area")
        {
            grounded = true;
        }

        // Death blocks further input, plays the death sound and hides the sprite; FixedUpdate then
        // waits for the Destroy animation.
        if (col.gameObject.tag == "DieCollider")
        {
            isEnd = true;
            PlayerS.PlayOneShot(deaths, 0.3f);
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            boom.GetComponent<Animation>().Play("Destroy");
        }

    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.name == "Area")
        {
            grounded = true;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.name == "Area")
        {
            grounded = false;
        }
    }
    public void Jump()
    {
        PlayerS.PlayOneShot(jumps, 0.8f);
        // The force is applied once with the default force mode, so the resulting speed change
        // depends on the fixed timestep and the body's mass.
        rig.AddForce(new Vector2(0, JumpForce * 10));

    }
    public void Left()
    {
        if (isEnd == false)
        {
            gameObject.transform.localScale = new Vector3(-scalex, transform.localScale.y, transform.localScale.z);
            // Called from FixedUpdate, where Time.deltaTime is the fixed timestep, so MoveSpeed is
            // in units per second.
            transform.Translate(-MoveSpeed * Time.deltaTime, 0, 0);
        }
    }
    public void Right()
    {
        if (isEnd == false)
        {
            // A positive x scale faces the sprite right, the opposite of Left.
            gameObject.transform.localScale = new Vector3(scalex, transform.localScale.y, transform.localScale.z);
            transform.Translate(MoveSpeed * Time.deltaTime, 0, 0);
        }
    }
}
