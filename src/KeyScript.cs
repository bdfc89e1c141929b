using UnityEngine;

public class KeyScript : MonoBehaviour
{
    /// <summary>
    /// Static, so all keys share one count; NextLevelTrigger needs at least 2. Leaving the level
    /// through its exit or a death sets it back to 0.
    /// </summary>
    public static float KeysObtained;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            KeysObtained++;
            Destroy (gameObject);
        }
    }
}
