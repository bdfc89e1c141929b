using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public GameObject Sword;
    public bool isSwordActive;
    public Animator animator;

    private float timeBtwAttack;
    public float startTimeBtwAttack;
    void Start()
    {
        Sword.SetActive(false);
    }
    
    void Update()
    {
        if (timeBtwAttack <= 0)
        {
            //When Left Mouse is clicked
            if (Input.GetButtonDown ("Fire1"))
            {
                animator.SetBool("IsHitting", true);
                Sword.SetActive(true);
                isSwordActive = true;
                StartCoroutine ("swordDisable");
                //Controls the speed of the Animation and Input
                timeBtwAttack = startTimeBtwAttack;
            }
        }
        else
        {
            timeBtwAttack -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Hides the sword and clears IsHitting 0.5 seconds after a swing; isSwordActive mirrors its visibility.
    /// </summary>
    private IEnumerator swordDisable()
    {
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("IsHitting", false);
        Sword.SetActive(false);
        isSwordActive = false;
    }
}
