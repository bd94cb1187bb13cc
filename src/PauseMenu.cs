/*
 * Button handlers for the pause menu. resume calls the player's pauseOff. quitToMainMenu shows the
 * fade object and loads scene 0 after two seconds. quitToDesktop quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    public GameObject fade2black;
    bool isLoading;
    public void resume()
    {
        FindObjectOfType<PlayerController>().pauseOff();
    }
  

    public void quitToMainMenu()
    {
        isLoading = true;
        StartCoroutine(loadScene());
    }

    public void quitToDesktop()
    {
        Application.Quit();
    }

    IEnumerator loadScene()
    {
        fade2black.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        SceneManager.LoadScene(0);
    }
}
