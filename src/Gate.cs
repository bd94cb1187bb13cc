/*
 * Opens when a player enters the trigger. It shifts up by offsetY, freezes the player through
 * isPaused, shows the end light, and loads scene 2 three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gate : MonoBehaviour
{
    public float offsetY;
    public GameObject endlight;
    bool end;
    float timer;
    // Update is called once per frame
    void Update()
    {
    }

    public void open()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + offsetY);
        end = true;
        FindObjectOfType<PlayerController>().isPaused = true;
        endlight.SetActive(true);
        // Each call moves the gate again and starts another timer.
        StartCoroutine(timing());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerController>() != null)
        {
            open();
        }
    }

    IEnumerator timing()
    {
        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadScene(2);
    }

}
