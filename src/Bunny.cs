/*
 * Drives the player bunny, which snaps between two heights following Omni.top and reacts to
 * touching carrots, bombs and eggs. Each contact destroys the touched object and this bunny and
 * spawns a replacement prefab, so a new bunny object is created after every interaction.
 */
using UnityEngine;

public class Bunny : MonoBehaviour
{
    public Object BunnyEat;
    public Object DeadBunny;
    public Object BuffBunny;
    public Object EggSound;
    public float topPos;
    public float bottomPos;
    public float horizPos;


    void Update()
    {
        if (Omni.top)
        {
            transform.position = new Vector2(horizPos, topPos);
        }
        else
        {
            transform.position = new Vector2(horizPos, bottomPos);
        }

        // Removes a surplus Player-tagged object, one per frame, keeping whichever the search
        // returns first.
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
            Destroy(GameObject.FindGameObjectsWithTag("Player")[1]);
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.tag == "Carrot")
        {
            Instantiate(BunnyEat, transform.position, transform.rotation);
            Destroy(col.gameObject);
            Destroy(gameObject);
            Omni.score += 100;
        }
        if (col.collider.tag == "Bomb")
        {
            Destroy(col.gameObject);
            Instantiate(DeadBunny, transform.position, Quaternion.identity);
            // DeadBunny checks lives after its animation to choose between reloading and ending.
            Omni.lives--;
            Destroy(gameObject);
        }
        if (col.collider.tag == "Egg")
        {
            // The buff length shrinks as speed grows: with moveSpeed 3, 10 / 3 * 3 = 10 seconds.
            Omni.buffTime = Omni.buffTimeStand / Omni.moveSpeed * 3f;
            Destroy(col.gameObject);
            Instantiate(BuffBunny, transform.position, Quaternion.identity);
            Instantiate(EggSound);
            Destroy(gameObject);
            Omni.score += 400;
        }
    }
}
