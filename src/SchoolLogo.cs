/*
 * Shows the current scene for three seconds, then loads the MainMenu scene by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SchoolLogo : MonoBehaviour
{
    void Start()
    {
        StartCoroutine ("LogoTime");
    }

    IEnumerator LogoTime()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("MainMenu");
    }
}
