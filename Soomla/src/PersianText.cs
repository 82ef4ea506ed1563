/*
 * Each frame, stores arabicType converted by OSBPersianType.Text in get_persianType.
 */
using UnityEngine;

using UnityPersian;
using UnityEngine.UI;

public class PersianText : MonoBehaviour
{
    public string arabicType;    
    public string get_persianType;  

    void Update()
    {            
        get_persianType = OSBPersianType.Text(arabicType);
    }
}
