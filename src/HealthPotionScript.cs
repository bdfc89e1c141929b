/*
 * Start and Update are empty, so this component does nothing on its own.
 */
using UnityEngine;

public class HealthPotionScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
