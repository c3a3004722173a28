/*
 * Waits one second, then loads levelName asynchronously, filling the attached sprite with load
 * progress each frame, and destroys parentGoToDestroy once loading is done.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

    public string levelName;
    public GameObject parentGoToDestroy;

    private UISprite theSprite;
    private AsyncOperation async;

    void Start()
    {
        theSprite = GetComponent<UISprite>();
        StartCoroutine(LoadTheLevel(levelName));
    }

    private IEnumerator LoadTheLevel(string level)
    { 
        yield return new WaitForSeconds(1f);
        AsyncOperation operation = Application.LoadLevelAsync(level);
        while (!operation.isDone)
        {
            // Yielding a bool waits one frame.
            yield return operation.isDone;
            theSprite.fillAmount = operation.progress;
        }

        Destroy(parentGoToDestroy);
    }
}
