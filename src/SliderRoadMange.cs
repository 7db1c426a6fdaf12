/*
 * Builds the downhill road at y -155 from six pools. Each segment is placed 20 units beyond the
 * last and is handed back once its z falls to -50. GameReset lays ten plain segments. While
 * playing, Update starts a new run whenever the last segment's z is below 90, laying one plain
 * piece and then a sequence from the other five pools, one piece per frame.
 */
using UnityEngine;
using System.Collections;
using Com.Sollaza001.Pool;
using Com.Sollaza001.Pool.U3D;

public class SliderRoadMange : MonoBehaviour {
    //对象池
    public U3DAutoRestoreObjectPool roadNormal;
    public U3DAutoRestoreObjectPool roadCaveHead;
    public U3DAutoRestoreObjectPool roadCaveLast;
    public U3DAutoRestoreObjectPool caveHead;
    public U3DAutoRestoreObjectPool caveIn;
    public U3DAutoRestoreObjectPool caveLast;
    //最后生成路径
    private GameObject lastroad;
    //当前速度
    private float nowSpeed;


	// Use this for initialization
	void Start () {
        GameEvent.gameStart += GameStart;
        GameEvent.gameReset += GameReset;
        GameReset();
	}

    void OnDestroy() {
        GameEvent.gameStart -= GameStart;
        GameEvent.gameReset -= GameReset;
    }
	
	// Update is called once per frame
	void Update () {
        if (JumperGameDate.GetInstance().isPlaying) {
            nowSpeed = JumperGameDate.GetInstance().roadMoveSpeed;
            if (lastroad.transform.position.z < 90) {
                StartCoroutine(BuildRoadwithFrame());
            }
        }
	}

    IEnumerator BuildRoadwithFrame() {
        // Only the first piece subtracts the current speed, which narrows its gap. Later pieces
        // sit exactly 20 units on from the previous one.
        BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, lastroad.transform.position.z+20 - nowSpeed), ref roadNormal);
        yield return new WaitForEndOfFrame();
        BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, lastroad.transform.position.z + 20), ref roadCaveHead);
        yield return new WaitForEndOfFrame();
        BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, lastroad.transform.position.z + 20), ref caveHead);
        yield return new WaitForEndOfFrame();
        // The Range call is re-rolled on each loop test. One interior piece is always laid, a
        // second with chance 2/3, and a third only if that roll is 3. Counts 1, 2 and 3 therefore
        // come out with chances 1/3, 4/9 and 2/9.
        for (var i = 0; i < UnityEngine.Random.Range(1,4); i++)
        {
            BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, lastroad.transform.position.z + 20), ref caveIn);
            yield return new WaitForEndOfFrame();
        }
        BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, lastroad.transform.position.z + 20), ref caveLast);
        yield return new WaitForEndOfFrame();
        BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, lastroad.transform.position.z + 20), ref roadCaveLast);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// The pool argument is passed by ref but only read, while lastroad by ref writes the manager's
    /// own field.
    /// </summary>
    void BuildRoadNormal(ref GameObject lastroad, Vector3 setPosition, ref U3DAutoRestoreObjectPool road) {

        IAutoRestoreObject<GameObject> _restoreObject = road.Take();
        lastroad = _restoreObject.Get();
        PositionCheckerSlider _checker = lastroad.GetComponent<PositionCheckerSlider>();
        _checker.Init(-50f);
        _restoreObject.Restore = _checker;

        lastroad.transform.position = setPosition;
        if (JumperGameDate.GetInstance().sceneNumber == 0)
        {
            lastroad.transform.GetChild(0).GetChild(1).GetComponent<Animator>().speed = UnityEngine.Random.Range(0.6f, 1.2f);
            lastroad.transform.GetChild(0).GetChild(2).GetComponent<Animator>().speed = UnityEngine.Random.Range(0.6f, 1.2f);
        }
    }

    void GameStart() {
        JumperGameDate.GetInstance().isPlaying = true;
    }

    void GameReset() {
        for (int i = 0; i < 10; i++) {
            // Ten segments at z -50, -30 and so on up to 130, leaving lastroad at 130.
            BuildRoadNormal(ref lastroad, new Vector3(0f, -155f, -50 + i*20), ref roadNormal);
        }
        JumperGameDate.GetInstance().isPlaying = false;
    }
}
