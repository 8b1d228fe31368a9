using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextFade : MonoBehaviour {
    float opacity = 1;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        // Stops when the next frame would take opacity to zero or below.
        while (opacity > 2 * Time.deltaTime)
        {
            yield return new WaitForEndOfFrame();
            // Appends the alpha as two hex digits to the black color tag, "FF" at full opacity.
            GetComponent<Text>().text = "<color=#000000" + Mathf.RoundToInt(opacity * 0xFF).ToString("X2") + ">Press Esc to exit</color>";
            opacity -= Time.deltaTime;
            Debug.Log(Mathf.RoundToInt(opacity * 0x100).ToString("X"));
        }
        GetComponent<Text>().text = "";
    }

}
