/*
 * Drives the player robot, which gains parts one at a time. bodypartsObtained and detachTransforms
 * use part IDs 0 body, 1 left arm, 2 right arm, 3 left leg, 4 right leg. bodyparts is offset by
 * one, and its slot 0 is never hidden here. FixedUpdate moves and ground-checks unless isPaused;
 * the other actions come in through IControl. equipBodypart and dismantle keep flags, animator
 * bools, speed and leg colliders in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour, IControl
{

    [Header("Attributes")]
    public bool isPaused;
    /// <summary>
    /// movementSpeed is the acceleration factor in move; dismantle sets it to 20, the body to 25
    /// and a second leg to 40.
    /// </summary>
    public float movementSpeed, jumpHeight;
    Rigidbody2D rb;
    
    [SerializeField]
    private float rayDistance;
    [SerializeField]
    private LayerMask mask;
    [SerializeField]
    private LayerMask rayMask;

    public Transform footpoint;
    /// <summary>
    /// Updated only in FixedUpdate while unpaused, so jump sees the last unpaused result.
    /// </summary>
    private bool onGround;

    Vector2 moveInput;

    [Header("Body")]
    [SerializeField]
    private GameObject[] bodyparts;
    /// <summary>
    /// Replaced by a fresh five-entry array in Start, so Inspector values are discarded.
    /// </summary>
    public bool[] bodypartsObtained;
    [SerializeField]
    private Transform[] detachTransforms;
    [SerializeField]
    private Animator bodypartsAnimator;
    [SerializeField]
    private GameObject legColliders;


    /// <summary>
    /// Count equips since the last dismantle, which is the only place they are reset.
    /// </summary>
    int numOfLegs;
    int numOfArms;


    [Header("Mangement")]
    [SerializeField]
    private GameObject pauseMenu;
    /// <summary>
    /// World objects of picked-up parts, kept so dismantle can reactivate and throw them; cleared
    /// there afterwards.
    /// </summary>
    public List<GameObject> bodypartTracker = new List<GameObject>();
    /// <summary>
    /// respawn reads this without a null check. Checkpoint triggers replace it with their own
    /// transform.
    /// </summary>
    public Transform checkpoint;

    //1 = left arm, 2 = right arm, 3 = left leg, 4 = right leg

    public bool[] memoriesCollected = new bool[3];


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        bodypartsObtained = new bool[5];

        // Starts at 1: slot 0 stays as it is, and slots 1 upward are part visuals hidden until
        // equipped.
        for(int x = 1; x < bodyparts.Length; x++)
        {
            bodyparts[x].SetActive(false);
        }

        if(checkpoint != null)
        {
            // Moves the assigned checkpoint object itself onto the player, so a respawn before any
            // Checkpoint is touched returns to the start.
            checkpoint.position = transform.position;
        }

    }

    void FixedUpdate()
    {
        if (isPaused == false)
        {
            move();
            groundCheck();
        }

    }

    public void move()
    {
        moveInput.x = Input.GetAxis("Horizontal");

        // Speed caps depend on parts held: both legs 75, one leg or any arm 60, body only 45,
        // nothing 30. Legs are checked first. Both directions are capped.
        if(bodypartsObtained[3] == true && bodypartsObtained[4] == true){
            // Over the cap, speed is clamped to the cap with its sign kept, and input is ignored
            // for this step.
            if (Mathf.Abs(rb.velocity.x) > 75)
            {
                rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * 75, rb.velocity.y);
            }
            else
            {
                // Below the cap, input adds movementSpeed per second; for example, 40 at full
                // input with a 0.02 s fixed step adds 0.8 per step.
                rb.velocity = rb.velocity + new Vector2(moveInput.x * movementSpeed * Time.deltaTime, 0);
            }
        }else if(bodypartsObtained[3] == true || bodypartsObtained[4] == true)
        {
            if (Mathf.Abs(rb.velocity.x) > 60)
            {
                rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * 60, rb.velocity.y);
            }
            else
            {
                rb.velocity = rb.velocity + new Vector2(moveInput.x * movementSpeed * Time.deltaTime, 0);
            }
        }
        else if(bodypartsObtained[1] == true||bodypartsObtained[2] == true)
        {
            if (Mathf.Abs(rb.velocity.x) > 60)
            {
                rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * 60, rb.velocity.y);
            }
            else
            {
                rb.velocity = rb.velocity + new Vector2(moveInput.x * movementSpeed * Time.deltaTime, 0);
            }
        }
        else if (bodypartsObtained[0] == true)
        {
            if (Mathf.Abs(rb.velocity.x) > 45)
            {
                rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * 45, rb.velocity.y);
            }
            else
            {
                rb.velocity = rb.velocity + new Vector2(moveInput.x * movementSpeed * Time.deltaTime, 0);
            }
        }
        else
        {
            if (Mathf.Abs(rb.velocity.x) > 30)
            {
                rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * 30, rb.velocity.y);
            }
            else
            {
                rb.velocity = rb.velocity + new Vector2(moveInput.x * movementSpeed * Time.deltaTime, 0);
            }
        }

        // VelocityX receives the input axis (-1 to 1), not the body's speed.
        bodypartsAnimator.SetFloat("VelocityX", moveInput.x);
        bodypartsAnimator.SetFloat("VelocityY", rb.velocity.y);

        // moveInput.y is never assigned, so idle depends only on horizontal input.
        if(moveInput.x == 0 && moveInput.y == 0)
        {
            bodypartsAnimator.SetBool("isIdle", true);
        }
        else
        {
            bodypartsAnimator.SetBool("isIdle", false);
        }
    }

    public void jump()
    {
        // Needs ground contact and both legs; the jump adds jumpHeight to the current vertical
        // velocity instead of replacing it.
        if (onGround == true && bodypartsObtained[3] == true && bodypartsObtained[4] == true)
        {
            rb.velocity = rb.velocity + new Vector2(0, jumpHeight);
        }
    }

    void gravity()
    {
        rb.velocity = new Vector2(rb.velocity.x, -9.8f);
    }

    public void interact()
    {
        // Casts along the camera ray through the mouse for 10 units against rayMask. A single hit
        // runs every matching handler below.
        RaycastHit2D interactRay = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.mousePosition), 10, rayMask);

        if (interactRay.collider != null)
        {
            Debug.Log(interactRay.collider.name);
            if (interactRay.transform.gameObject.GetComponent<MemoryChip>() != null)
            {
                interactRay.transform.gameObject.GetComponent<MemoryChip>().displayMemory();
            }
            if (interactRay.transform.gameObject.GetComponent<Bodypart>() != null)
            {
                interactRay.transform.gameObject.GetComponent<Bodypart>().takeBodypart();
            }
            if (interactRay.collider.gameObject.GetComponent<GiveMemory>() != null)
            {
                interactRay.transform.gameObject.GetComponent<GiveMemory>().transferMemory();
            }
        }
    }

    /// <summary>
    /// Reverses every equip. It hides the part visuals, clears the flags, throws each tracked part
    /// from its detach point, resets the counts and animator bools, unfreezes rotation, drops the
    /// leg colliders and sets speed to 20.
    /// </summary>
    public void dismantle()
    {
        for (int i = 1; i < bodyparts.Length; i++)
        {
            bodyparts[i].SetActive(false);
        }

        for (int i = 0; i < bodypartsObtained.Length; i++)
        {
            bodypartsObtained[i] = false;
        }

        foreach(GameObject part in bodypartTracker)
        {
            part.SetActive(true);

            // The part's ID selects both its detach point and its throw direction.
            int i = part.transform.GetComponent<Bodypart>().ID;

            // MovePosition is applied on the next physics step, while the impulse changes velocity
            // immediately.
            part.GetComponent<Rigidbody2D>().MovePosition(detachTransforms[i].position);

            // Impulse sizes: the body goes down 6, each arm goes 6 outward to its own side, and
            // each leg goes 3 outward.
            switch (i)
            {
                case 0:
                    part.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -6), ForceMode2D.Impulse);
                    break;
                case 1:
                    part.GetComponent<Rigidbody2D>().AddForce(new Vector2(-6, 0), ForceMode2D.Impulse);
                    break;
                case 2:
                    part.GetComponent<Rigidbody2D>().AddForce(new Vector2(6, 0), ForceMode2D.Impulse);
                    break;
                case 3:
                    part.GetComponent<Rigidbody2D>().AddForce(new Vector2(-3, 0), ForceMode2D.Impulse);
                    break;
                case 4:
                    part.GetComponent<Rigidbody2D>().AddForce(new Vector2(3, 0), ForceMode2D.Impulse);
                    break;
            }
        }

        bodypartTracker.Clear();
        numOfLegs = 0;
        numOfArms = 0;

        bodypartsAnimator.SetBool("HasBody", false);
        bodypartsAnimator.SetBool("HasOneLeg", false);
        bodypartsAnimator.SetBool("HasTwoLegs", false);
        bodypartsAnimator.SetBool("HasOneArm", false);
        bodypartsAnimator.SetBool("HasTwoArms", false);

        // With rotation unfrozen the robot can tumble; the next equipBodypart straightens and
        // refreezes it.
        rb.freezeRotation = false;
        legColliders.SetActive(false);
        movementSpeed = 20;
    }

    public void respawn()
    {
        // Only the position changes; the current velocity is kept.
        transform.position = checkpoint.position;
    }

    public void pause()
    {
        pauseMenu.SetActive(true);
        isPaused = true;
    }

    public void pauseOff()
    {
        pauseMenu.SetActive(false);
        isPaused = false;
    }

    /// <summary>
    /// The caller enforces the body-first rule, as Bodypart.takeBodypart does. Rotation is reset
    /// before freezing, so a tumbled robot stands upright again.
    /// </summary>
    public void equipBodypart(int ID) //0 = Body, 1 = left arm, 2 = right arm, 3 = left leg, 4 = right leg
    {
        transform.rotation = Quaternion.identity;
        rb.freezeRotation = true;

        // ID + 1 skips bodyparts slot 0; for example, ID 3 (left leg) shows bodyparts[4].
        bodyparts[ID + 1].SetActive(true);
        bodypartsObtained[ID] = true;

        switch (ID)
        {
            case 0:
                bodypartsAnimator.SetBool("HasBody", true);
                movementSpeed = 25;
                break;
            case 1:
                numOfArms++;
                bodypartsAnimator.SetBool("HasOneArm", true);
                break;
            case 2:
                numOfArms++;
                bodypartsAnimator.SetBool("HasOneArm", true);
                break;
            case 3:
                numOfLegs++;
                bodypartsAnimator.SetBool("HasOneLeg", true);
                break;
            case 4:
                numOfLegs++;
                bodypartsAnimator.SetBool("HasOneLeg", true);
                break;
        }

        // Two legs set speed to 40, overriding the body's 25, and enable the leg colliders used
        // while standing.
        if (numOfLegs == 2)
        {
            bodypartsAnimator.SetBool("HasTwoLegs", true);
            legColliders.SetActive(true);
            movementSpeed = 40;
        }

        if (numOfArms == 2)
        {
            bodypartsAnimator.SetBool("HasTwoArms", true);
        }
    }

    private void groundCheck()
    {
        // Casts straight down from footpoint for rayDistance against mask; any hit counts as
        // grounded.
        RaycastHit2D groundCheckRay = Physics2D.Raycast(footpoint.position, -Vector2.up, rayDistance, mask);
        Debug.DrawRay(footpoint.position, -Vector2.up * rayDistance, Color.green);

        if (groundCheckRay.collider)
        {
            onGround = true;
        }
        else
        {
            onGround = false;
        }

        bodypartsAnimator.SetBool("OnGround", onGround);

    }
}
