/*
 * Lets the player hand back a memory. Entering the trigger while memoriesCollected[memoryID] is
 * set shows the icon and arms the hand-over. transferMemory is reached from the player's interact
 * ray: it clears that flag, hides the icon and calls triggerEvent, which plays sfx unless a
 * subclass overrides it.
 */
using UnityEngine;

public class GiveMemory : MonoBehaviour
{
    [SerializeField]
    private int memoryID;
    bool playerHasMemory;
    [SerializeField]
    private GameObject interactivityIcon;

    AudioSource AS;
    [SerializeField]
    AudioClip sfx;

    // Start is called before the first frame update
    void Start()
    {
        // triggerEvent needs this AudioSource on the same object.
        AS = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerController>() != null && collision.GetComponent<PlayerController>().memoriesCollected[memoryID] == true)
        {
            interactivityIcon.SetActive(true);
            // Stays true after the player leaves, because exit only hides the icon.
            playerHasMemory = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerController>() != null)
        {
            interactivityIcon.SetActive(false);
        }
    }

    public void transferMemory()
    {
        if (playerHasMemory == true)
        {
            FindObjectOfType<PlayerController>().memoriesCollected[memoryID] = false;
            interactivityIcon.SetActive(false);
            playerHasMemory= false;
            triggerEvent();
        }
    }

    public virtual void triggerEvent()
    {
        AS.PlayOneShot(sfx);
    }
}
