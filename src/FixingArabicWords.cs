/*
 * At Start, shapes the inspector string with ArabicFixer and shows it in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;


public class FixingArabicWords : MonoBehaviour
{
    public string text;
    void Start()
    {
        gameObject.GetComponent<Text>().text = ArabicSupport.ArabicFixer.Fix(text, false, false);
    }

}
