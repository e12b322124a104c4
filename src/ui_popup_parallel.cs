/*
 * Shows a difficulty number, and a localized info text that takes the same difficulty as its
 * format argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_parallel : MonoBehaviour
{
    public Text text_difficulty;
    public Text text_info;

    public void Open(int difficulty)
    {
        gameObject.SetActive(true);

        text_difficulty.text = difficulty.ToString();
        text_info.text = stringFormat.get_language("popup_parallel_info", difficulty);
    }
}
