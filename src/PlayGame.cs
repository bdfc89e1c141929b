/*
 * Menu button handlers that load scenes by name or quit; Application.Quit is ignored in the
 * editor, where only the log shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayGame : MonoBehaviour
{
    public void EnterGame()
    {
        SceneManager.LoadScene("Level1");
    }

    public void QuitGame()
    {
        Debug.Log("QUIT");
        Application.Quit();
    }

    public void Credits()
    {
        SceneManager.LoadScene("Credit1");
    }

    public void HowToPlay()
    {
        SceneManager.LoadScene("HowToPlay");
    }

}
