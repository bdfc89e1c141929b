/*
 * Keeps the player's health and heart display, restarting build index Level on death. Triggers
 * heal from potions, grant twelve seconds of gold tint with layers 8 and 0 ignoring each other, or
 * bounce the player up off an Enemy. Solid contact with an Enemy costs one heart plus knockback,
 * and a Hazard drains all health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{

    public Image[] hearts;

    public Sprite fullheart;
    public Sprite emptyHeart;

    public int Level;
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
        // Heart x is full below CurrentHealth and visible below MaxHealth; MaxHealth 3 and
        // CurrentHealth 1 give one full heart, two empty hearts and the rest hidden.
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

        // Reloads build index Level, with no keys, once health reaches 0 or below.
        if (CurrentHealth <= 0)
        {
           KeyScript.KeysObtained = 0;
           SceneManager.LoadScene(Level);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    { 
       if (other.gameObject.CompareTag("HealthPotion") && CurrentHealth < MaxHealth)
        {
            CurrentHealth ++;
            Destroy (other.gameObject);
        }

        if (other.gameObject.CompareTag("Invincibility"))
        {
             StartCoroutine("Getinvincibility");
        }
        //Hits enemy
        if (other.gameObject.CompareTag("Enemy"))
        {
               // Applies an upward impulse of 3.5, the same size as a jump.
               gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 3.5f), ForceMode2D.Impulse);
               Debug.Log("Collided with ");
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        //Touching an enemy costs one heart
        if (other.gameObject.CompareTag("Enemy"))
        {
            CurrentHealth -= 1;
               // Knockback always points toward negative x, whichever side the enemy is on.
               gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-2, 0), ForceMode2D.Impulse);
               Debug.Log("Collided with ");
        }
        //Reaches Hazard
        if (other.gameObject.CompareTag("Hazard"))
        {
            // Subtracting MaxHealth takes any health up to the maximum to 0 or below, so Update
            // reloads the level.
            CurrentHealth -= MaxHealth;

            // This turns layer 8 and 0 collisions back on while the gold tint stays until the
            // coroutine ends.
            Physics2D.IgnoreLayerCollision(8, 0, false);
        }
    }
     private IEnumerator Getinvincibility()
    {
        Physics2D.IgnoreLayerCollision(8, 0, true);
        rend.material.color = gold;
        yield return new WaitForSeconds(12);
        Physics2D.IgnoreLayerCollision(8, 0, false);
        rend.material.color = originalColor;
    }


}
