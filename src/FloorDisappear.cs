/*
 * Shows and hides Floor in an endless loop, each state lasting time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorDisappear : MonoBehaviour
{
    public GameObject Floor;
    public float time;
    private bool isCycling;
     
    void Update()
    {
        // isCycling makes sure the endless coroutine is started only once, on the first Update.
        if (!isCycling)
        {
            isCycling = true;
            StartCoroutine("floorDisable");
        }
    }

    private IEnumerator floorDisable()
    {
        while(true)
        {
        Floor.SetActive(true);
        yield return new WaitForSeconds(time);
        Floor.SetActive(false);
        yield return new WaitForSeconds(time);
        }
    }
}
