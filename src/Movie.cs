/*
 * Waits nine seconds, then loads Title; calling Switch directly skips the wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Movie : MonoBehaviour
{
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(9f);
        Switch();
    }
	
    public void Switch()
    {
        SceneManager.LoadScene("Title");
    }
}
