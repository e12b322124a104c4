/*
 * Animates a letterbox bar by scaling its RectTransform vertically over spawnTime seconds, from 0
 * to 1 on show and from 1 to 0 on hide. Either call first stops a running show or hide coroutine,
 * so the newer animation restarts from its own starting scale. Either call also activates the
 * object, since coroutines cannot start on an inactive one. Each coroutine ends on the exact end
 * scale.
 */
using UnityEngine;
using System.Collections;

public class cutscene_letterbox_controller : MonoBehaviour {

    RectTransform rectTransform;

    Coroutine showCoroutine;
    Coroutine hideCoroutine;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void showLetterbox(float spawnTime)
    {
        stopLetterboxCoroutine();
        //Show Letterbox
        gameObject.SetActive(true);
        showCoroutine = StartCoroutine(showLetterboxCoroutine(spawnTime));
    }

    public void hideLetterbox(float spawnTime)
    {
        stopLetterboxCoroutine();
        gameObject.SetActive(true);
        hideCoroutine = StartCoroutine(hideLetterboxCoroutine(spawnTime));
    }

    void stopLetterboxCoroutine()
    {
        if(showCoroutine != null)
            StopCoroutine(showCoroutine);
        if(hideCoroutine != null)
            StopCoroutine(hideCoroutine);
    }

    IEnumerator showLetterboxCoroutine(float spawnTime)
    {
        rectTransform.localScale = Vector3.zero;
        float letterboxSpawnTimeCount = 0;
        while(letterboxSpawnTimeCount < spawnTime)
        {
            // With spawnTime 0.5 and 0.25 seconds elapsed, the height scale is 0.5, while x and z
            // stay 1.
            float percentage = letterboxSpawnTimeCount / spawnTime;
            Vector3 letterboxScale = new Vector3(1, percentage, 1);

            rectTransform.localScale = letterboxScale;
            letterboxSpawnTimeCount += Time.deltaTime;
            yield return null;
        }
        rectTransform.localScale = Vector3.one;
    }

    IEnumerator hideLetterboxCoroutine(float spawnTime)
    {
        gameObject.SetActive(true);
        rectTransform.localScale = Vector3.one;
        float letterboxSpawnTimeCount = 0;
        while (letterboxSpawnTimeCount < spawnTime)
        {
            float percentage = 1 - letterboxSpawnTimeCount / spawnTime;
            Vector3 letterboxScale = new Vector3(1, percentage, 1);

            rectTransform.localScale = letterboxScale;
            letterboxSpawnTimeCount += Time.deltaTime;
            yield return null;
        }
        // Hiding leaves the object active at zero scale rather than deactivating it.
        rectTransform.localScale = Vector3.zero;
    }
}
