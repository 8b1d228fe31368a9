/*
 * Keeps the buffed bunny at the height chosen by Omni.top. It turns back into a Bunny once
 * Omni.buffTime hits zero, and it eats carrots and bombs for points.
 */
using UnityEngine;

public class BuffBunny : MonoBehaviour
{
    public Object BuffBunnyEat;
    public Object Bunny;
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

        // The exact equality check works because Omni.Update sets buffTime to 0 once it stops
        // being positive.
        if (Omni.buffTime == 0)
        {
            Instantiate(Bunny, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.tag == "Carrot")
        {
            Instantiate(BuffBunnyEat, transform.position, transform.rotation);
            Destroy(col.gameObject);
            Destroy(gameObject);
            Omni.score += 100;
        }
        // While buffed, a bomb is eaten instead of costing a life, and it scores double a carrot.
        if (col.collider.tag == "Bomb")
        {
            Instantiate(BuffBunnyEat, transform.position, transform.rotation);
            Destroy(col.gameObject);
            Destroy(gameObject);
            Omni.score += 200;
        }
    }
}
