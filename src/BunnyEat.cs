/*
 * Plays the eat sound on spawn, then after a quarter second replaces itself with BunnyObj and a
 * Fart object shifted 0.5 left and 5 along z.
 */
using UnityEngine;

public class BunnyEat : MonoBehaviour
{
    public Object BunnyObj;
    public Object EatSound;
    public Object Fart;
    private float life;

    void Start()
    {
        Instantiate(EatSound);
    }

    void Update()
    {
        life += Time.deltaTime;
        if (life > 0.25f)
        {
            Instantiate(BunnyObj, transform.position, transform.rotation);
            Instantiate(Fart, transform.position - new Vector3(0.5f, 0, -5f), Quaternion.Euler(270f, 0f, 0f));
            Destroy(gameObject);
        }
    }
}
