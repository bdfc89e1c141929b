/*
 * Loses one health each time a PlayerSword- or Player-tagged object enters its trigger, or on each
 * Hurt call. Update destroys the enemy once health is 0 or below.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public float health;

    private void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "PlayerSword")
        {
            health -= 1;
        }

        if (other.gameObject.tag == "Player")
        {
            health -= 1;
        }

    }

    void Update()
    {
        if (health <= 0)
        {
            Destroy (gameObject);
        }
    }

    public void Hurt()
    {
        health -= 1;
    }
}
