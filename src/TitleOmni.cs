/*
 * Runs the title scene. Awake resets the game's score and lives, and Start slides the Player
 * object right over 120 frames. Update shows and applies the saved speed index every frame,
 * changeSpeed steps that index, and play loads Game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleOmni : MonoBehaviour
{
    public static bool top;
    public static int score;
    public static bool alive = true;
    public Text txt;


    void Awake()
    {
        Omni.score = 0;
        Omni.lives = 3;
        alive = true;
        Screen.fullScreen = true;
    }

	IEnumerator Start ()
    {
        // The flag is reset here because it is static and would otherwise survive a reload.
        TitleBuffBunny.eatenFirstBomb = false;
        int timer = 0;
        // 120 frames of 0.025 move the Player 3 units in total.
        while (timer < 120)
        {
            GameObject.FindGameObjectWithTag("Player").transform.Translate(new Vector3(0.025f, 0, 0));
            yield return new WaitForEndOfFrame();
            timer++;
        }
    }
	
	void Update ()
    {
        // When no index is saved, currentSpeed 5 is used, so the text shows 100 * 1 = 100%.
        txt.text = 100 * Omni.speeds[PlayerPrefs.GetInt("moveSpeed", Omni.currentSpeed)] + "%";
        Omni.moveSpeed = 3 * Omni.speeds[PlayerPrefs.GetInt("moveSpeed", Omni.currentSpeed)];

        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
    }

    public void changeSpeed(bool up)
    {
        // Lower indexes are slower, so "up" increments; the index is clamped to the table range
        // 0..6.
        if (up) PlayerPrefs.SetInt("moveSpeed", Mathf.Clamp(PlayerPrefs.GetInt("moveSpeed", Omni.currentSpeed) + 1, 0, 6));
        else PlayerPrefs.SetInt("moveSpeed", Mathf.Clamp(PlayerPrefs.GetInt("moveSpeed", Omni.currentSpeed) - 1, 0, 6));
    }

    public void play()
    {
        SceneManager.LoadScene("Game");
    }
}
