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
            // Appends the alpha as hex to the black color tag; at full opacity 256 gives "100",
            // and lower values are single or two hex digits.
            GetComponent<Text>().text = "<color=#000000" + Mathf.RoundToInt(opacity * 0x100).ToString("X") + ">Press Esc to exit</color>";
            opacity -= Time.deltaTime;
            Debug.Log(Mathf.RoundToInt(opacity * 0x100).ToString("X"));
        }
        GetComponent<Text>().text = "";
    }

}
