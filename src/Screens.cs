/*
 * Each left click saves a screenshot named with N at supersize factor 1, then increments N so the
 * next file gets a new name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screens : MonoBehaviour
{
    public int N;


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("gg");
            Application.CaptureScreenshot("Screenshot" + N + ".png", 1);
            N++;

        }
    }

}
