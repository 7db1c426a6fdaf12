/*
 * Runs timed colour-theme changes during play. GameStart starts Timer, which raises
 * GameEvent.changeScene after a randomised interval. ChangeScene advances the shared sceneNumber,
 * wrapping to 0 once it passes maxSceneNumber. It then starts ChangeSceneColor, which fades the
 * sky and sea materials, and MoveChangeCollider, which sweeps two collider cubes across. GameOver
 * stops the timer and the fade and zeroes the scene numbers. GameReset applies the index-0
 * colours. Each colour array needs an entry for every index from 0 to maxSceneNumber.
 */
using UnityEngine;
using System.Collections;

public class BackGrundChange : MonoBehaviour {

	public float CCubeMoveTime=1.0f;//碰撞体运行时间
	public float toChangeTime=10.0f;//换场景
	public Transform changeCube_Up;				//碰撞体对象（上方）
	public Vector3 CCUpStartPos;				//碰撞体对象（上方）起点位置
	public Vector3 CCUpTagPos;					//碰撞体对象（上方）过程位置
	public Transform changeCube_Down;			//碰撞体对象（下方）
	public Vector3 CCDownStartPos;				//碰撞体对象（下方）起点位置
	public Vector3 CCDownTagPos;				//碰撞体对象（下方）过程位置
    /// <summary>
    /// Holds the seconds counted since the last change; Timer sets it back to 0 at start and after
    /// each change.
    /// </summary>
    private float nowChangeTime;                //计数器
    public MeshRenderer skyUp001;
    public MeshRenderer skyUp002;
    public MeshRenderer skyUp003;
    public MeshRenderer skyDown001;
    public MeshRenderer skyDown002;
    public MeshRenderer skyDown003;
    public MeshRenderer SeaUp;
    public MeshRenderer SeaDown;

    /// <summary>
    /// Indexed by sceneNumber; the upper and lower renderers with the same suffix read the same
    /// array.
    /// </summary>
    public Color[] skyColor001;
    public Color[] skyColor002;
    public Color[] skyColor003;
    public Color[] seaColor;

	void Start () {
        GameEvent.changeScene+=ChangeScene;         //添加事件
		GameEvent.gameStart+=GameStart;
		GameEvent.gameOver+=GameOver;
		GameEvent.gameReset+=GameReset;
	}

	void OnDestroy() {
		GameEvent.changeScene-=ChangeScene;
		GameEvent.gameStart-=GameStart;
		GameEvent.gameOver-=GameOver;
		GameEvent.gameReset-=GameReset;
	}


    void ChangeScene()
    {

		// The previous number is saved before the increment, so it always holds the scene being
		// left.
		JumperGameDate.GetInstance().prveSceneNumber = JumperGameDate.GetInstance().sceneNumber;
		JumperGameDate.GetInstance().sceneNumber++;
		
		// With maxSceneNumber 3, scene 3 steps to 4, which exceeds 3 and becomes 0.
		if (JumperGameDate.GetInstance().sceneNumber > JumperGameDate.GetInstance().maxSceneNumber)
		{
			JumperGameDate.GetInstance().sceneNumber = 0;
		}
		// Starting the coroutine by name lets GameOver stop it with
		// StopCoroutine("ChangeSceneColor").
		StartCoroutine("ChangeSceneColor");
		StartCoroutine("MoveChangeCollider");


    }

	IEnumerator ChangeSceneColor(){
		float t=0.0f;
		// t grows by deltaTime/changeSceneTimes, so with changeSceneTimes 2 it reaches 1 after
		// about two seconds. Each frame lerps from the current colour, so the fade speeds up.
		// Color.Lerp clamps t, so once t is 1 or more every colour sits on its target until the
		// loop ends at changeMaxTimes.
		while(t<JumperGameDate.GetInstance().changeMaxTimes)
		{
			skyUp001.material.color = Color.Lerp(skyUp001.material.color, skyColor001[JumperGameDate.GetInstance().sceneNumber], t);
			skyUp002.material.color = Color.Lerp(skyUp002.material.color, skyColor002[JumperGameDate.GetInstance().sceneNumber], t);
			skyUp003.material.color = Color.Lerp(skyUp003.material.color, skyColor003[JumperGameDate.GetInstance().sceneNumber], t);
			skyDown001.material.color = Color.Lerp(skyDown001.material.color, skyColor001[JumperGameDate.GetInstance().sceneNumber], t);
			skyDown002.material.color = Color.Lerp(skyDown002.material.color, skyColor002[JumperGameDate.GetInstance().sceneNumber], t);
			skyDown003.material.color = Color.Lerp(skyDown003.material.color, skyColor003[JumperGameDate.GetInstance().sceneNumber], t);
			SeaUp.material.color = Color.Lerp(SeaUp.material.color, seaColor[JumperGameDate.GetInstance().sceneNumber], t);
			SeaDown.material.color = Color.Lerp(SeaDown.material.color, seaColor[JumperGameDate.GetInstance().sceneNumber], t);
			t += Time.deltaTime / JumperGameDate.GetInstance().changeSceneTimes;
			yield return null;
		}
	}

	void GameStart(){
		StartCoroutine("Timer");
	}

	void GameOver(){
		StopCoroutine("Timer");
		StopCoroutine("ChangeSceneColor");
		// Only the numbers are reset here; the colours stay until GameReset runs.
		JumperGameDate.GetInstance().sceneNumber=0;
		JumperGameDate.GetInstance().prveSceneNumber=0;
	}

	void GameReset(){
		JumperGameDate.GetInstance().sceneNumber=0;
		JumperGameDate.GetInstance().prveSceneNumber=0;
		skyUp001.material.color=skyColor001[0];
		skyUp002.material.color=skyColor002[0];
		skyUp003.material.color=skyColor003[0];
		skyDown001.material.color=skyColor001[0];
		skyDown002.material.color=skyColor002[0];
		skyDown003.material.color=skyColor003[0];
		SeaUp.material.color=seaColor[0];
		SeaDown.material.color=seaColor[0];
	}


    IEnumerator Timer()                     //计时器
    {
        nowChangeTime = 0;
        // The int overload of Random.Range returns -5 to 4, so with toChangeTime 10 the interval
        // falls between 5 and 14 seconds. It is drawn once and reused for every change during this
        // run.
        float changeTime = Random.Range(-5, 5) + toChangeTime;
        while (true)
        {

            if (nowChangeTime < changeTime)
            {
                nowChangeTime += Time.deltaTime;
            }
            else
            {
                nowChangeTime = 0;
                // Raising the event reaches ChangeScene here as well as any other subscribers.
                GameEvent.changeScene();
            }
            yield return null;
        }
    }




	//移动碰撞体
	IEnumerator MoveChangeCollider(){
		float nowTime=0.0f;
		// The cubes are active only during the sweep from their start to their target position,
		// which takes about CCubeMoveTime seconds.
		changeCube_Up.gameObject.SetActive(true);
		changeCube_Down.gameObject.SetActive(true);
		while(nowTime<1){
			//改变 tansform的属性
			changeCube_Up.position = Vector3.Lerp(CCUpStartPos,CCUpTagPos,nowTime) ;
			changeCube_Down.position =Vector3.Lerp(CCDownStartPos,CCDownTagPos,nowTime);
			nowTime +=Time.deltaTime/CCubeMoveTime;
			yield return null;
		}

		// The last lerp runs with nowTime below 1, so the cubes are snapped onto the target before
		// they are hidden.
		changeCube_Up.position=CCUpTagPos;
		changeCube_Down.position=CCDownTagPos;
		changeCube_Up.gameObject.SetActive(false);
		changeCube_Down.gameObject.SetActive(false);
	}

}
