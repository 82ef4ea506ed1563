/*
 * Runs in edit mode too; ticking updateText converts text once into the sibling Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityPersian;

[ExecuteInEditMode]
public class PersianTextRealTime : MonoBehaviour
{
    public bool updateText;
    public string text;
    void Update()
    {
        if (updateText)
        {
            updateText = false;
            GetComponent<Text>().text = OSBPersianType.Text(text);
        }
    }
}
