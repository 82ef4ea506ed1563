/*
 * Copies this object's Text label into gameCenter.gameVersion at start, skipping an empty label,
 * and also runs in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GetVersionGame : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<Text>().text != string.Empty)
        {
            gameCenter.gameVersion = GetComponent<Text>().text;
        }
    }
}
