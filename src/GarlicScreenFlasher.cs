using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A white full-screen flash that fades out over the given time.
/// </summary>
public class GarlicScreenFlasher : MonoBehaviour
{
    public Image image;

    public void Flash(float duration)
    {
        StopAllCoroutines();
        StartCoroutine(IE_Flash(duration));
    }

    IEnumerator IE_Flash(float duration)
    {
        image.gameObject.SetActive(true);
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            image.color = new Color(1f, 1f, 1f, 1f - t / duration);
            yield return null;
        }
        image.gameObject.SetActive(false);
    }
}
