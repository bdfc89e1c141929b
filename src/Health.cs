/*
 * Tracks the player's health as UI hearts. It heals from potions, takes damage from EnemyAttack
 * triggers, and on touching a GodAbility object turns gold and ignores collisions between layers 8
 * and 0 for ten seconds. Update redraws the hearts and checks for death every frame, so any change
 * to CurrentHealth shows on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Health : MonoBehaviour
{

    public Image[] hearts;

    public Sprite fullheart;
    public Sprite emptyHeart;

    public float MaxHealth;
    public float CurrentHealth;

    private Renderer rend;
    private Color originalColor;
    private Color gold;

    void Start()
    {
        CurrentHealth = MaxHealth;

        rend = GetComponent<Renderer>();
        originalColor = rend.material.color;
        gold = Color.yellow;
    }

    
    void Update()
    {
        // Heart x is full while x is below CurrentHealth and shown only while x is below
        // MaxHealth. With MaxHealth 3 and CurrentHealth 2, hearts 0 and 1 are full, heart 2 is
        // empty and the rest are hidden.
        for (int x=0; x < hearts.Length; x++)
        {
            if (x < CurrentHealth)
            {
                hearts[x].sprite = fullheart;
            }
            else
            {
                hearts[x].sprite = emptyHeart;
            }

            if (x < MaxHealth)
            {
                hearts[x].enabled = true;
            }
            else
            {
                hearts[x].enabled = false;
            }
        }

        // Death destroys this object and restarts Level1 by name, with no keys.
        if (CurrentHealth <= 0)
        {
            Destroy (gameObject);
            KeyScript.KeysObtained = 0;
            SceneManager.LoadScene("Level1");
        }
    }

   

    void OnTriggerEnter2D(Collider2D other)
    { 
       // A potion is taken only when below MaxHealth, so a player at full health leaves it in
       // place.
       if (other.gameObject.CompareTag("HealthPotion") && CurrentHealth < MaxHealth)
        {
            CurrentHealth ++;
            Destroy (other.gameObject);
        }

        if (other.gameObject.CompareTag("GodAbility"))
        {
             StartCoroutine("Getinvincibility");
        }

        if (other.gameObject.CompareTag("EnemyAttack"))
        {
            CurrentHealth -= 1;
               Debug.Log("Collided with ");
        }
    }

    private IEnumerator Getinvincibility()
    {
        
        Physics2D.IgnoreLayerCollision(8, 0, true);
        rend.material.color = gold;
        yield return new WaitForSeconds(10);
        Physics2D.IgnoreLayerCollision(8, 0, false);
        rend.material.color = originalColor;
    }

}
