/*
 * Walks the enemy along its local right and turns it around whenever a two-unit downward ray from
 * groundDetection hits no collider, such as at a ledge.
 */
using UnityEngine;

public class EnemyPatrol : MonoBehaviour
{
    public float speed;
    bool movingRight = true;
    public Transform groundDetection;

    public Transform playerPos;
    
    void Update()
    {
        RaycastHit2D groundInfo = Physics2D.Raycast(groundDetection.position, Vector2.down, 2f); //Detects ground and around it
        transform.Translate(Vector2.right * speed * Time.deltaTime);
        if (groundInfo.collider == false)
        {
            if (movingRight == true)
            {
                // A 180-degree Y turn flips local right, so Translate then moves the enemy the
                // other way.
                transform.eulerAngles = new Vector2(0,-180);
                movingRight = false;
            }
            else
            {
                transform.eulerAngles = new Vector2(0, 0); //Direction
                movingRight = true;
            }
        }
    }
}
