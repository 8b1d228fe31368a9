/*
 * Destroys its own object eleven seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class Sound : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start()
    {
        yield return new WaitForSeconds(11f);
        Destroy(gameObject);
    }
}
