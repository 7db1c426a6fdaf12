/*
 * Each frame turns S/J keys and screen touches into topInput, downInput and downRelase events.
 * Right-half touches act like S and left-half touches act like J.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInput : MonoBehaviour {
	private float halfScreenWodth;
	private TouchPhase touchPhase;
	
	private void Start() {
		// Integer division happens before the float store, so a 1081-pixel-wide screen gives 540.
		halfScreenWodth = Screen.width / 2;
	}

	private void Update() {
		if(Input.GetKey(KeyCode.S)){
			TopInput();
		}

		if(Input.GetKey(KeyCode.J)){
			DownInput();
		}

		if(Input.GetKeyUp(KeyCode.J)){
			DownRelase();
		}

		if(Input.touchCount > 0) {
			for(int i= 0; i<Input.touchCount;i++) {
				if(Input.GetTouch(i).position.x > halfScreenWodth) {
					TopInput();
				}

				// A touch exactly on the midline triggers nothing, and a left touch in the Moved
				// phase raises no event.
				if(Input.GetTouch(i).position.x < halfScreenWodth) {
					touchPhase = Input.GetTouch(i).phase;
					if(touchPhase == TouchPhase.Ended) {
						DownRelase();
					}
					if(touchPhase == TouchPhase.Began || touchPhase == TouchPhase.Stationary) {
						DownInput();
					}
				}
			}
		}

	}

	public void TopInput() {
		GameEvent.topInput();
	}

	public void DownInput() {
		GameEvent.downInput();
	}

	public void DownRelase() {
		GameEvent.downRelase();
	}

}
