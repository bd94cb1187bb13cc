/*
 * Shows a memory in a shared on-screen bubble and marks it collected. Start finds the bubble as
 * the object holding a Mask and takes its children by index: frame, title, description, exit text.
 * displayMemory runs from the player's interact ray when inRange: it pauses the player, fills the
 * bubble and hides the chip sprite. Five seconds later, any key clears the bubble, sets
 * memoriesCollected[memoryID], unpauses the player and deactivates the chip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MemoryChip : MonoBehaviour
{
    public int memoryID;
    [SerializeField]
    private string memoryName;
    [SerializeField]
    private string memoryDescription;
    [SerializeField]
    private Sprite memoryImage;
    [SerializeField]
    private GameObject memoryBubble;
    private GameObject memoryFrame;
    [SerializeField]
    private Text title, description, exit;

    bool displayed;
    bool canExit;

    public bool inRange;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces any serialized references, so the found Mask object must have its children
        // in exactly that order.
        memoryBubble = FindObjectOfType<Mask>().gameObject;
        memoryFrame = memoryBubble.transform.GetChild(0).gameObject;
        title = memoryBubble.transform.GetChild(1).gameObject.GetComponent<Text>();
        description = memoryBubble.transform.GetChild(2).gameObject.GetComponent<Text>();
        exit = memoryBubble.transform.GetChild(3).gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // canExit is set only by memoryTimer, so the bubble cannot be dismissed during the first
        // five seconds.
        if(canExit == true && Input.anyKeyDown)
        {
            displayed = false;
            title.text = "";
            description.text = "";
            exit.text = "";
            memoryBubble.GetComponent<Image>().enabled = false;
            memoryFrame.GetComponent<Image>().enabled = false;
            memoryFrame.GetComponent<Image>().sprite = null;
            // memoryID indexes PlayerController's three-element array, so it must be 0 to 2.
            FindObjectOfType<PlayerController>().memoriesCollected[memoryID] = true;
            FindObjectOfType<PlayerController>().isPaused = false;
            this.gameObject.SetActive(false);

        }
    }
    public void displayMemory()
    {
        // displayed stops a second click from refilling the bubble or starting another timer while
        // it is open.
        if (inRange && displayed == false)
        {
            FindObjectOfType<PlayerController>().isPaused = true;
            displayed = true;
            title.text = memoryName;
            description.text = memoryDescription;
            memoryBubble.GetComponent<Image>().enabled = true;
            memoryFrame.GetComponent<Image>().enabled = true;
            memoryFrame.GetComponent<Image>().sprite = memoryImage;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            StartCoroutine(memoryTimer());
        }
    }

    IEnumerator memoryTimer()
    {
        yield return new WaitForSeconds(5.0f);
        exit.text = "Press any key to exit.";
        canExit = true;

    }
}
