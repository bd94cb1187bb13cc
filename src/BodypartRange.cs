/*
 * Sets its Bodypart's inRange and shows the interact indicator while an object tagged Player is
 * inside this trigger, and clears both when it leaves.
 */
using UnityEngine;

public class BodypartRange : MonoBehaviour
{
    [SerializeField]
    private Bodypart bodypart;
    [SerializeField]
    private GameObject interactIndicator;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            bodypart.inRange = true;
            interactIndicator.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            bodypart.inRange = false;
            interactIndicator.SetActive(false);
        }
    }
}
