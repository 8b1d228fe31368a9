/*
 * Scrolls left with the game, and once StartMove is called it also rises faster every frame.
 */
using UnityEngine;

public class Points : MonoBehaviour {
    private bool moving;
    private int speed;

    public void StartMove()
    {
        moving = true;
    }

    void Update()
    {
        transform.Translate(new Vector2(-Time.deltaTime * Omni.moveSpeed, Time.deltaTime * speed));
        if (moving)
        {
            speed++;
        }
    }
}
