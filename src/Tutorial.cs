/*
 * When a player enters, enables the FadeOpacity on the text object's first child to fade the hint
 * out, then deactivates this trigger object five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private GameObject text;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerController>() != null)
        {
            text.transform.GetChild(0).GetComponent<FadeOpacity>().enabled = true; 
            StartCoroutine(timing());
        }
    }

    IEnumerator timing()
    {
        yield return new WaitForSeconds(5.0f);
        // Deactivating the object stops further entries from restarting the fade.
        gameObject.SetActive(false);
    }
}
