/*
 * Scrolls this renderer's texture horizontally each frame at a ninth of Omni.moveSpeed.
 */
using UnityEngine;

public class Bg : MonoBehaviour
{
    void Update()
    {
        Material m = GetComponent<MeshRenderer>().material;
        Vector2 offset = m.mainTextureOffset;
        offset.x += Time.deltaTime * Omni.moveSpeed / 9f;
        m.mainTextureOffset = offset;
    }
}
