/*
 * Measures how long the player survives. From gameStart until gameOver, the Timer coroutine adds
 * each frame's delta time and copies the running total into JumperGameDate.
 */
using UnityEngine;
using System.Collections;

public class PlayerDateCtrl : MonoBehaviour {
    //玩家存活时间
    private float liveTime;
	// Use this for initialization
	void Start () {
        liveTime = 0f;
        GameEvent.gameStart += GameStart;
        GameEvent.gameOver += GameOver;
	}

    void OnDestroy() {
        GameEvent.gameStart -= GameStart;
        GameEvent.gameOver -= GameOver;
    }

    void GameStart() {
        StartCoroutine("Timer");
    }

    void GameOver() {
        StopCoroutine("Timer");
        // Only the local count is zeroed, so the value in JumperGameDate keeps the last recorded
        // time.
        liveTime = 0f;
    }

    IEnumerator Timer() {
        while (true) {
            liveTime += Time.deltaTime;
            JumperGameDate.GetInstance().liveTime = liveTime;
            yield return null;
        }
    }

}
