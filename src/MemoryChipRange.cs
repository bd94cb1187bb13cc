/*
 * Sets its MemoryChip's inRange and shows the interact indicator while an object tagged Player is
 * inside this trigger, and clears both on exit.
 */
using UnityEngine;

public class MemoryChipRange : MonoBehaviour
{
    [SerializeField]
    private MemoryChip memoryChip;
    [SerializeField]
    private GameObject interactIndicator;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            memoryChip.inRange = true;
            interactIndicator.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            memoryChip.inRange = false;
            interactIndicator.SetActive(false);
        }
    }
}
