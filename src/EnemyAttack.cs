/*
 * Swings this enemy's sword when the player is within one unit, checking once every
 * startTimeBtwAttack seconds. Each swing shows the sword and sets isSwordActive, and a coroutine
 * clears both one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public GameObject Sword;
    public bool isSwordActive;

    private Animator anim;
    
    private float timeBtwAttack;
    public float startTimeBtwAttack;
    public Transform playerPos;
    void Start()
    {
        Sword.SetActive(false);
        anim = GetComponent<Animator>();
    }

    
    void Update()
    {
        float distance = Vector2.Distance(this.transform.position, playerPos.position);
       
        //Attack function
        if (timeBtwAttack <= 0)
        {
            if (distance < 1)
            {
                Sword.SetActive(true);
                isSwordActive = true;
                StartCoroutine ("swordDisable");
                anim.SetTrigger("swing");
            }
            // The cooldown restarts whether or not a swing happened, so the distance is checked
            // once per period rather than every frame.
            timeBtwAttack = startTimeBtwAttack;
        }
        else
        {
            timeBtwAttack -= Time.deltaTime;
        }
    }
    private IEnumerator swordDisable()
    {
        yield return new WaitForSeconds(1);
        Sword.SetActive(false);
        isSwordActive = false;
    }
}
