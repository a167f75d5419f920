/*
 * Logs a debug message whenever the button's click handler runs.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public void OnClick()
    {
        //デバッグ
        Debug.Log("押された!");
    }
}
