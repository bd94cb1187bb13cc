/*
 * Quits on Escape. On the first key press it shows the fade-to-black object and loads scene 1 two
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public GameObject fade2black;
    bool isLoading;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();

        if (Input.anyKeyDown && isLoading == false)
        {
            // Blocks later presses from starting more loads during the two-second fade.
            isLoading = true;
            StartCoroutine(loadScene());
        }
    }

    IEnumerator loadScene()
    {
        fade2black.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        SceneManager.LoadScene(1);
    }
}
