/*
 * The Space key raises the static changeScene event. Handling it records the old scene number,
 * switches to scene 1 and slides both the assigned transform and this object toward set targets.
 */
using UnityEngine;
using System.Collections;

public class TestChange : MonoBehaviour {
    public Transform t;
    public Vector3 camereTag;
    public Vector3 tag;
    public AnimationCurve ac;

    // Use this for initialization
    void Start () {
        GameEvent.changeScene += ChangeScene;
    }

    void OnDestroy() {
        GameEvent.changeScene -= ChangeScene;
    }
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyUp(KeyCode.Space)) {
            GameEvent.changeScene.Invoke();
        }
	}

    void ChangeScene() {
        JumperGameDate.GetInstance().prveSceneNumber = JumperGameDate.GetInstance().sceneNumber;
        JumperGameDate.GetInstance().sceneNumber = 1;
        StartCoroutine(moveTheHitter());
        Debug.Log(JumperGameDate.GetInstance().prveSceneNumber + "|" + JumperGameDate.GetInstance().sceneNumber);
    }

    IEnumerator moveTheHitter() {
        float nowtime = 0f;
        while (nowtime < 1) {
            // Each frame lerps from the current position rather than the start, by a fraction that
            // grows by deltaTime/30. The loop therefore lasts about 30 seconds, and at fraction
            // 0.5 an object covers half of its remaining distance in that frame.
            t.transform.position = Vector3.Lerp(t.transform.position, tag, nowtime);
            this.transform.position = Vector3.Lerp(this.transform.position, camereTag, nowtime);
            nowtime += (Time.deltaTime / 30);
            yield return null;
        }
    }
}
