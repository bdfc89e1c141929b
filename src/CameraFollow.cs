/*
 * Keeps this object at the offset from the player that it had at start.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public GameObject player;
    private Vector3 offset;
    
    void Start() 
    {
        offset = transform.position - player.transform.position;
    }
    /// <summary>
    /// LateUpdate runs after every Update, so the player has already moved this frame.
    /// </summary>
    void LateUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
