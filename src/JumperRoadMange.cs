/*
 * Lays an endless road from pooled segments and drives the shared road speed. GameReset lays an
 * opening stretch. While playing, Update adds a segment behind the most recent one whenever that
 * one's z is above -55, and sometimes this becomes a sea gap spread over several frames. Game
 * events set the starting and stopping speed in JumperGameDate.
 */
using UnityEngine;
using System.Collections;
using Com.Sollaza001.Pool;
using Com.Sollaza001.Pool.U3D;

public class JumperRoadMange : MonoBehaviour {
    //对象池
    public U3DAutoRestoreObjectPool road;
    private GameObject lastroad;
    //海面对象池
    public U3DAutoRestoreObjectPool seaLine;
    //移动速度
    private float movespeed = 0f;
    /// <summary>
    /// Direction of the speed drift, either +1 or -1, which Update flips at the speed limits.
    /// </summary>
    private float moveAdd = 1f;
	// Use this for initialization
	void Start () {
        GameEvent.gameStart += GameStart;
        GameEvent.gameOver += GameOver;
        GameEvent.gameReset += GameReset;

        GameReset();
	}

    // The events are static, so a destroyed manager would otherwise still answer them.
    void OnDestroy() {
        GameEvent.gameStart -= GameStart;
        GameEvent.gameOver -= GameOver;
        GameEvent.gameReset -= GameReset;
    }

    // Update is called once per frame
    void Update() {
        if (JumperGameDate.GetInstance().isPlaying) {
            movespeed = JumperGameDate.GetInstance().roadMoveSpeed;
            if (lastroad.transform.position.z > -55) {
                // Range with int bounds excludes 3, so values 0 and 1 (two chances in three) lay a
                // plain segment, and 2 starts a sea gap.
                if (UnityEngine.Random.Range(0, 3) < 2) {
                    BuildRoad(ref lastroad, new Vector3(0f, 0f, lastroad.transform.position.z - (20f - movespeed)));
                } else {
                    StartCoroutine("BuildRoadLine");
                }
            }

            // Speed drifts by 0.00025 per frame, so climbing from 0.5 past 2.3 takes about 7200
            // frames before the direction flips and speed falls back toward 0.5.
            JumperGameDate.GetInstance().roadMoveSpeed += 0.00025f * moveAdd;

            if (JumperGameDate.GetInstance().roadMoveSpeed > 2.3f && moveAdd == 1.0f) {
                moveAdd = -1.0f;
            }

            if (JumperGameDate.GetInstance().roadMoveSpeed < 0.5f && moveAdd == -1.0f) {
                moveAdd = 1.0f;
            }
        }
    }

    IEnumerator BuildRoadLine() {
        // BuildSeaLine does not update lastroad, so the next road's offset is still measured from
        // the old last segment. At speed 1 the sea piece sits 10 units behind it and the next road
        // 19 + 17 + 5 = 41 units behind.
        BuildSeaLine(new Vector3(0f, 0f, lastroad.transform.position.z - (11f - movespeed)));
        yield return new WaitForEndOfFrame();

        BuildRoad(ref lastroad, new Vector3(0f, 0f, lastroad.transform.position.z - (20f - movespeed) - movespeed*0.85f*20f - 5));
        yield return new WaitForEndOfFrame();

        BuildRoad(ref lastroad, new Vector3(0f, 0f, lastroad.transform.position.z - 20f));
        yield return new WaitForEndOfFrame();

        BuildRoad(ref lastroad, new Vector3(0f, 0f, lastroad.transform.position.z - 20f));
    }

    void BuildRoad(ref GameObject lastroad, Vector3 setPosition) {
        IAutoRestoreObject<GameObject> _restoreObject = road.Take();
        lastroad = _restoreObject.Get();
        PositionChecker _checker = lastroad.GetComponent<PositionChecker>();
        // The pool takes a segment back once its z reaches 79, or after the cleanUp event.
        _checker.Init(79f);
        _restoreObject.Restore = _checker;

        lastroad.transform.position = setPosition;

        if (JumperGameDate.GetInstance().sceneNumber == 0) {
            lastroad.transform.GetChild(0).GetChild(1).GetComponent<Animator>().speed = UnityEngine.Random.Range(0.6f, 1.2f);
            lastroad.transform.GetChild(0).GetChild(2).GetComponent<Animator>().speed = UnityEngine.Random.Range(0.6f, 1.2f);
        }
    }

    void BuildSeaLine(Vector3 setPosition) {
        IAutoRestoreObject<GameObject> _restoreObject = seaLine.Take();
        GameObject road = _restoreObject.Get();
        PositionChecker _checker = road.GetComponent<PositionChecker>();
        _checker.Init(79f);
        _restoreObject.Restore = _checker;

        road.transform.position = setPosition;
    }

    void GameStart() {
        JumperGameDate.GetInstance().roadMoveSpeed = 0.5f;
        JumperGameDate.GetInstance().isPlaying = true;
    }

    void GameOver() {
        JumperGameDate.GetInstance().roadMoveSpeed = 0f;
        movespeed = 0f;

        JumperGameDate.GetInstance().isPlaying = false;
    }

    void GameReset() {
        for (int i = 0; i < 8; i++) {
            // Eight segments at z 59, 39 and so on down to -81, so the loop leaves lastroad on the
            // -81 one.
            BuildRoad(ref lastroad, new Vector3(0f, 0f, -20 * i +59 ));
        }
    }
}
