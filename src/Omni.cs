/*
 * Holds the game scene's shared static state, which the bunny, item and background scripts read:
 * lane, score, lives, speed and buff timer. Awake chooses moveSpeed from the saved speed index,
 * and Start launches three endless spawn coroutines. Update flips the lane on click, counts the
 * buff timer down to zero and refreshes the score text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Omni : MonoBehaviour
{
    public static bool top;
    public static int score;
    public static float buffTime;
    public static float moveSpeed;
    public static float buffTimeStand = 10f;
    public static bool alive = true;
    public static int lives = 3;

    public Object Carrot;
    public Object Bomb;
    public Object Egg;
    public Object Boing;
    public Text scoreTxt;
    public Text liveTxt;
    public float moveSpeedStart;

    public static float[] speeds = { 0.01f, 0.05f, 0.1f, 0.25f, 0.5f, 1f, 2f };
    public static int currentSpeed = 5;

    void Awake()
    {
        // A missing key returns the default -1, which means no speed was saved. In that case the
        // inspector start speed is used and index 5 is saved.
        if (PlayerPrefs.GetInt("moveSpeed", -1) == -1)
        {
            moveSpeed = moveSpeedStart;
            PlayerPrefs.SetInt("moveSpeed", currentSpeed);
        }
        else
        {
            // The saved index maps through speeds and is tripled, so index 5 gives 3 * 1 = 3.
            moveSpeed = 3*speeds[PlayerPrefs.GetInt("moveSpeed")];
            Debug.Log(PlayerPrefs.GetInt("moveSpeed"));
        }

        alive = true;

        // Starts buffTime at a full buff length: 10 / 3 * 3 = 10 seconds at moveSpeed 3.
        buffTime = buffTimeStand / moveSpeed * 3f;
    }

    IEnumerator SpawnCarrots()
    {
        // Every spawn delay scales by 3 / moveSpeed. At moveSpeed 3 the first carrot comes after 1
        // to 3 seconds and later ones every 0.5 to 1 second.
        yield return new WaitForSeconds(1f / moveSpeed * 3f * (Random.value * 2 + 1f));
        // RoundToInt of Random.value yields 0 or 1, placing the item at y = -0.8 or y = 1.5, at x
        // = 7.
        Instantiate(Carrot, new Vector2(7, 2.3f * Mathf.RoundToInt(Random.value) - 0.8f), Quaternion.identity);
        while (true)
        {
            yield return new WaitForSeconds(1f / moveSpeed * 3f * (Random.value / 2 + 0.5f));
            Instantiate(Carrot, new Vector2(7, 2.3f * Mathf.RoundToInt(Random.value) - 0.8f), Quaternion.identity);
        }
    }

    IEnumerator SpawnBombs()
    {
        yield return new WaitForSeconds(1f / moveSpeed * 3f * (Random.value * 4 + 2f));
        Instantiate(Bomb, new Vector2(7, 2.3f * Mathf.RoundToInt(Random.value) - 0.8f), Quaternion.identity);
        while (true)
        {
            yield return new WaitForSeconds(1f / moveSpeed * 3f * (Random.value * 1.3f + 1f));
            Instantiate(Bomb, new Vector2(7, 2.3f * Mathf.RoundToInt(Random.value) - 0.8f), Quaternion.identity);
        }
    }

    IEnumerator SpawnEggs()
    {
        // Eggs are the rarest: at moveSpeed 3 the first waits 8 to 24 seconds and later ones 16 to
        // 80.
        yield return new WaitForSeconds(1f / moveSpeed * 3f * (Random.value * 16 + 8f));
        Instantiate(Egg, new Vector2(7, 2.3f * Mathf.RoundToInt(Random.value) - 0.8f), Quaternion.identity);
        while (true)
        {
            yield return new WaitForSeconds(1f / moveSpeed * 3f * (Random.value * 64 + 16f));
            Instantiate(Egg, new Vector2(7, 2.3f * Mathf.RoundToInt(Random.value) - 0.8f), Quaternion.identity);
        }
    }

	void Start ()
    {
        StartCoroutine("SpawnCarrots");
        StartCoroutine("SpawnBombs");
        StartCoroutine("SpawnEggs");
        liveTxt.text = "x " + lives;
    }
	
	void Update ()
    {
	    // Clicks are ignored while alive is false, which DeadBunny sets.
	    if (Input.GetMouseButtonDown(0) && alive)
        {
            Instantiate(Boing);
            top = !top;
        }

        // The timer is clamped to exactly 0 so the zero test in BuffBunny can fire.
        if (buffTime > 0)
        {
            buffTime -= Time.deltaTime;
        }
        else
        {
            buffTime = 0;
        }

        scoreTxt.text = score + "";
        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
    }
}
