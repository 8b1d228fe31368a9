/*
 * Title-screen version of the player bunny, which stays in place instead of following lanes. Its
 * collisions add to TitleOmni.score rather than Omni.score and launch the matching points label.
 */
using UnityEngine;

public class TitleBunny : MonoBehaviour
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
            TitleOmni.score += 100;
            GameObject.Find("100Points").GetComponent<Points>().StartMove();
        }
        // Lives are not reduced here, and TitleOmni.Awake sets them to 3, so the DeadBunny
        // sequence ends by reloading this scene.
        if (col.collider.tag == "Bomb")
        {
            Destroy(col.gameObject);
            Instantiate(DeadBunny, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        // Unlike Bunny, no buff timer is set, since TitleBuffBunny has no timeout and reverts only
        // on a second bomb.
        if (col.collider.tag == "Egg")
        {
            Destroy(col.gameObject);
            Instantiate(BuffBunny, transform.position, Quaternion.identity);
            Instantiate(EggSound);
            Destroy(gameObject);
            TitleOmni.score += 400;
            GameObject.Find("400Points").GetComponent<Points>().StartMove();
        }
    }
}
