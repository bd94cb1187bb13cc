/*
 * Lets the player pick up a part: the body can always be taken, while other parts need the body
 * held first. A taken part is equipped, added to the player's tracker and hidden until dismantle
 * brings it back.
 */
using UnityEngine;

public class Bodypart : MonoBehaviour
{
    public int ID;
    public bool inRange;

    //0 = Body, 1 = left arm, 2 = right arm, 3 = left leg, 4 = right leg

    public void takeBodypart()
    {
        if (FindObjectOfType<PlayerController>().bodypartsObtained[0] == true || ID == 0)
        {
            FindObjectOfType<PlayerController>().equipBodypart(ID);
            FindObjectOfType<PlayerController>().bodypartTracker.Add(this.gameObject);
            this.gameObject.SetActive(false);
        }
    }
}
