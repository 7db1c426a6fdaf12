/*
 * Wrappers that raise the game-start and countdown events; starting a game also raises
 * countDownLast.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {

	public void SetGameStart() {
		GameEvent.gameStart();
		CountDownLast();
	}

	public void CountDownNormal() {
		GameEvent.countDownNormal();
	}

	public void CountDownLast() {
		GameEvent.countDownLast();
	}

}
