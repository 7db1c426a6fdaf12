/*
 * Holds the static delegates that the game's scripts use to broadcast and hear game events, and
 * gives most of them an empty placeholder handler. Start subscribes those placeholders, so once it
 * has run, an invocation such as GameEvent.topInput() has at least one target even when no other
 * script listens. playerDead, countDownNormal and countDownLast get no placeholder here and depend
 * on other subscribers.
 */
using UnityEngine;

public class GameEvent : MonoBehaviour {
	/// <summary>
	/// GameStart.SetGameStart raises this event, and JumperCtrler listens to it to begin play.
	/// </summary>
	public static System.Action gameStart;
	public static System.Action topInput;
	public static System.Action downInput;
	public static System.Action downRelase;
	public static System.Action gameOver;
	public static System.Action cleanUp;
	public static System.Action gameReset;
	public static System.Action<GameObject> playerDead;
	public static System.Action getDatetableFinish;
	public static System.Action connectFaild;
	public static System.Action setPlayer;
	public static System.Action toTitle;
	public static System.Action changeScene;
	public static System.Action unlockPlayer;
	public static System.Action sliderStandUp;
	public static System.Action jumperToRun;
	public static System.Action pressStart;
	public static System.Action returnToTitle;
	public static System.Action countDownNormal;
	public static System.Action countDownLast;
	public static System.Action lotteryDraw;
	public static System.Action finishUploadScore;

	

	/// <summary>
	/// Nothing here removes these handlers, so each GameEvent component that runs Start adds one
	/// more full set to the shared delegates.
	/// </summary>
	private void Start() {
		gameStart += GameStart;
		topInput += TopInput;
		downInput += DownInput;
		downRelase += DownRelase;
		gameOver += GameOver;
		gameReset += GameReset;
		cleanUp += CleanUp;
		getDatetableFinish += GetDatetableFinish;
		connectFaild += ConnectFaild;
		setPlayer += SetPlayer;
		toTitle += ToTitle;
		changeScene += ChangeScene;
		unlockPlayer += PlayerUnlock;
		sliderStandUp += SliderStandUp;
		jumperToRun += JumperToRun;
		pressStart += PressStart;
		returnToTitle += ReturnToTitle;
		lotteryDraw += LotteryDraw;
		finishUploadScore += FinishUploadScore;
	}

	private void GameStart() {

	}
	
	private void TopInput() {

	}
	
	private void DownInput() {

	}
	
	private void DownRelase() {

	}

	private void GameOver() {

	}
	
	private void GameReset() {

	}
	
	private void CleanUp() {

	}
	
	private void PlayerDead(GameObject g) {

	}

	private void GetDatetableFinish() {

	}
	
	private void ConnectFaild() {

	}
	
	private void SetPlayer() {

	}
	
	private void ToTitle() {

	}
	
	private void ChangeScene() {

	}
	
	private void PlayerUnlock() {

	}
	
	private void SliderStandUp() {
	
	}
	
	private void JumperToRun() {

	}
	
	private void PressStart() {

	}
	
	private void ReturnToTitle() {

	}
	
	private void LotteryDraw() {

	}
	
	private void FinishUploadScore() {
		
	}
}
