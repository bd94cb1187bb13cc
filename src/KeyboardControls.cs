/*
 * Sends key presses to an IControl actor. Each frame it copies the player's isPaused. While
 * unpaused it forwards jump, dismantle, respawn and pause. While paused only the pause key works,
 * and it calls pauseOff. Interact is read in LateUpdate and forwarded whether or not the game is
 * paused.
 */
using UnityEngine;

public class KeyboardControls : MonoBehaviour
{
    [Header("Key Mappings")]
    [SerializeField]
    private KeyCode jump = KeyCode.Space;
    [SerializeField]
    private KeyCode interact = KeyCode.Mouse0;
    [SerializeField]
    private KeyCode dismantle = KeyCode.F;
    [SerializeField]
    private KeyCode respawn = KeyCode.R;
    [SerializeField]
    private KeyCode pauseToggle = KeyCode.Escape;

    bool isPaused;

    [SerializeField]
    private MonoBehaviour Actor;
    private IControl controlledActor;



    // Start is called before the first frame update
    void Start()
    {
        // Actor must implement IControl; otherwise the cast yields null and the first forwarded
        // key press throws.
        controlledActor = Actor as IControl;
    }

    // Update is called once per frame
    void Update()
    {
        isPaused = FindObjectOfType<PlayerController>().isPaused;
      
        if (isPaused == false)
        {
            if (Input.GetKeyDown(jump))
            {
                controlledActor.jump();
            }
            if (Input.GetKeyDown(dismantle))
            {
                controlledActor.dismantle();
            }
            if (Input.GetKeyDown(respawn))
            {
                controlledActor.respawn();
            }
            // Pause is handled only in the unpaused branch, so the same press cannot also unpause
            // in this frame.
            if (Input.GetKeyDown(pauseToggle))
            {
                controlledActor.pause();
            }
        }
        else if (isPaused == true)
        {
            if(Input.GetKeyDown(pauseToggle))
            controlledActor.pauseOff();
        }

    }

    private void LateUpdate()
    {
        // Runs after every Update this frame, and outside the pause check, so clicks still reach
        // interact while paused.
        if (Input.GetKeyDown(interact))
        {
            controlledActor.interact();
        }
    }

}
