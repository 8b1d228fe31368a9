/*
 * Moves the object left at Omni.moveSpeed per second, destroying it past x = -7.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    void Update()
    {
        transform.Translate(new Vector2(-Time.deltaTime * Omni.moveSpeed, 0));
        if (transform.position.x < -7f)
        {
            Destroy(gameObject);
        }
    }
}
