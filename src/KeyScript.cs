using UnityEngine;

public class KeyScript : MonoBehaviour
{
    /// <summary>
    /// Static, so all keys share one count that survives scene loads; NextLevelTrigger needs at
    /// least 2.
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
