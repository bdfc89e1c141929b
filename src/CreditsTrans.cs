/*
 * Waits three seconds after the scene starts, then loads the scene whose build index is
 * NextCredit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class CreditsTrans : MonoBehaviour
{
    public int NextCredit;

    void Start()
    {
        StartCoroutine ("LogoTime");
    }

    IEnumerator LogoTime()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(NextCredit);
    }
}
