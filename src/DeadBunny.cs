/*
 * Runs the death sequence by clearing Omni.alive to block lane flips and then spinning and
 * dropping the object for 2.5 seconds. It then loads WeTouch if no lives remain, or reloads the
 * current scene otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DeadBunny : MonoBehaviour
{
    public Object DieSound;

    // Use this for initialization
    IEnumerator Start()
    {
        Omni.alive = false;
        Instantiate(DieSound, transform.position, Quaternion.identity);
        float t = 0;
        while (t < 2.5)
        {
            // The downward step grows with elapsed time, so the fall speeds up.
            transform.Translate(new Vector2(0, -t), Space.World);
            transform.Rotate(new Vector3(0, 0, 5));
            // Speed decays 2% per frame during the fall.
            Omni.moveSpeed *= 0.98f;
            yield return new WaitForEndOfFrame();
            t += Time.deltaTime;
        }
        if (Omni.lives <= 0)
        {
            SceneManager.LoadScene("WeTouch");
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clears any Player object each frame while the sequence runs.
        if (GameObject.FindGameObjectsWithTag("Player").Length > 0)
        {
            Destroy(GameObject.FindGameObjectWithTag("Player"));
        }
    }
}
