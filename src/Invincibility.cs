/*
 * Removes this pickup when a Player-tagged object enters its trigger.
 */
using UnityEngine;

public class Invincibility : MonoBehaviour
{
    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Destroy (gameObject);
        }
    }
}
