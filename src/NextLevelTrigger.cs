/*
 * Loads build index currentlevel when the player enters with two or more keys, resetting the
 * shared key count first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevelTrigger : MonoBehaviour
{
    public int currentlevel;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && KeyScript.KeysObtained >=2)
        {
            KeyScript.KeysObtained = 0;
            SceneManager.LoadScene(currentlevel);
        }
    }
}
