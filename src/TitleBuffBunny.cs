/*
 * On the title screen, the first bomb this buffed bunny touches is eaten for 200 points and starts
 * the 200Points label. Later bombs only turn it back into a Bunny. The static eatenFirstBomb is
 * reset by TitleOmni.Start.
 */
using UnityEngine;

public class TitleBuffBunny : MonoBehaviour
{
    public Object BuffBunnyEat;
    public Object Bunny;
    public static bool eatenFirstBomb;

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.tag == "Bomb")
        {
            if (!eatenFirstBomb)
            {
                eatenFirstBomb = true;
                Instantiate(BuffBunnyEat, transform.position, transform.rotation);
                Destroy(col.gameObject);
                Destroy(gameObject);
                TitleOmni.score += 200;
                GameObject.Find("200Points").GetComponent<Points>().StartMove();
            }
            else
            {
                Instantiate(Bunny, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
}
