/*
 * Moves the body at a constant speed from raw axis input, through MovePosition in each physics
 * step.
 */
using UnityEngine;

public class Viggo1 : MonoBehaviour
{
    public GameObject bullet;
     Rigidbody2D myBody;
    public float speed;
    private int health;
    Vector2 moveVelocity;

    void Awake() {
        myBody = GetComponent<Rigidbody2D>();
    }
    void FixedUpdate() {
        Movement();
    }

    void Movement() {
        Vector2 moveInput = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        // Normalizing keeps diagonal speed equal to straight speed: input (1,1) becomes about
        // (0.71,0.71) before scaling.
        moveVelocity = moveInput.normalized * speed;
        myBody.MovePosition(transform.position + (Vector3)moveVelocity * Time.fixedDeltaTime);
    }

    
}
