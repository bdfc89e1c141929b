using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGame : MonoBehaviour
{
    public GameObject pauseMenu;

    private bool isPaused;
   

    void Update()
    {
        if (Input.GetButtonDown("Fire2")) //Checks if the pause button is pressed
        {
            isPaused = !isPaused; //Pauses when active, blocks when not active
        }
        // The menu and timeScale are reapplied every frame from isPaused, so a button calling
        // NotActive also unpauses.
        if (isPaused)
        {
            Active();
        }
        if (!isPaused)
        {
            NotActive();
        }
    }

    public void NotActive()
    {
        pauseMenu.SetActive(false); //Deactivates the pause menu
        Time.timeScale = 1f; //Lets time move on
        isPaused = false; //Stops from pausing
    }

    public void Active()
    {
        pauseMenu.SetActive(true);
        // timeScale 0 freezes deltaTime and WaitForSeconds, but Update still runs, so the pause
        // button keeps working.
        Time.timeScale = 0f;
        isPaused = true;

    }
    public void MainMenu() //Loads main menu when pressed
    {
        NotActive();
        SceneManager.LoadScene("MainMenu");
    }
    public void Credits() //Loads credits when pressed
    {
        NotActive();
        SceneManager.LoadScene("Credit1");
    }

    public void HowToPlay() //Loads How To Play page when pressed
    {
        NotActive();
        SceneManager.LoadScene("HowToPlay");
    }
}
