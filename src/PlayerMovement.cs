using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed;
    public int IsGrounded; //How many times the player can jump
    public Animator animator;

    private Renderer rend;
    private Color green;
    private Color originalColor;
    
    void Start()
    {
        green = Color.green;
        rend = GetComponent<Renderer>();
        originalColor = rend.material.color;
        IsGrounded = 2;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        //Functionality to detect when grounded//on the Rail//on the monster
        if (other.gameObject.layer == 10 && IsGrounded <= 2)
        {
            Debug.Log("Touched a rail");
            IsGrounded = 2;
            animator.SetBool("IsJumping", false);
            
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Jump"))
        {
             StartCoroutine("GetExtraJumps");
        }
    }

    void Update()
    {
        Jump();

        // Moves the transform directly; only jumps go through the Rigidbody2D.
        Vector3 movement = new Vector3(Input.GetAxis ("Horizontal"), 0, 0);
        transform.position += movement * Time.deltaTime * moveSpeed;
        animator.SetFloat("Speed", Mathf.Abs(Input.GetAxis("Horizontal")));

        // With no horizontal input the x scale is kept, so the player faces the last direction.
        Vector3 flipPlayer = transform.localScale;
       if (Input.GetAxis("Horizontal") < 0) //If Player is moving left, flip the player
        {
            flipPlayer.x = -1;
        }
        if (Input.GetAxis("Horizontal") > 0) //If Player is moving right, flip the player
        {
            flipPlayer.x = 1;
        }
        transform.localScale = flipPlayer;
    }

    void Jump()
    {
        //Can jump twice only
        if (Input.GetButtonDown("Jump") && IsGrounded > 0) 
        {
            animator.SetBool("IsJumping", true);
            IsGrounded --;
            // Each jump adds an upward impulse of 3.5 to the current velocity.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 3.5f), ForceMode2D.Impulse);
        }
    }
    //Items that give you an extra jump
    private IEnumerator GetExtraJumps()
    {
        IsGrounded = 10000;
        rend.material.color = green;
        yield return new WaitForSeconds(12);
        IsGrounded = 2;
        rend.material.color = originalColor;
    }
}
