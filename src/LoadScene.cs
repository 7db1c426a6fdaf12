/*
 * Starts loading a scene in the background on Start but holds back activation. LoadLevel waits
 * until progress reaches 0.9, where Unity pauses a held load, then collects garbage, unloads
 * unused assets and lets the scene activate.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
    public int level;
    private AsyncOperation async = null;
    // Use this for initialization
    void Start() {
        async = Application.LoadLevelAsync(level);
        async.allowSceneActivation = false;
    }

    public void LoadLevel() {
        StartCoroutine(ChangeScene());
    }

    IEnumerator ChangeScene() {
        while (async.progress < 0.9f) {
            yield return null;
        }
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        async.allowSceneActivation = true;
    }
}
