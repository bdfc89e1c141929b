/*
 * Hides Item at start; while the player stays in this trigger holding Fire3, it removes this
 * object and reveals Item.
 */
using UnityEngine;

public class GodCharacter : MonoBehaviour
{
    public GameObject Item;
    void Start()
    {
        Item.SetActive(false);
    }

    void OnTriggerStay2D (Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && Input.GetButton("Fire3"))
        {
            Destroy (gameObject);
            Item.SetActive(true);
        }
    }
}
