/*
 * Drives the jumping runner as a small state machine over PlayerType and writes vertical velocity
 * to its Rigidbody each frame while isPlay is set. GameStart enables play and subscribes Jump to
 * topInput, and GameOver and GameReset stop it. A small sphere under the feet detects ground or an
 * Enemy-tagged collider. Touching an enemy while in OnAir raises gameOver and playerDead, and the
 * character is then replaced by its break effect.
 */
using UnityEngine;
using System.Collections;

public class JumperCtrler : MonoBehaviour {

	#region GA
	public GoogleAnalyticsV4 googleAnalytics;
	#endregion GA

	private bool isPlay;
	private PlayerType playerType, prvType;
	public Animator animator;
	private Rigidbody rigidBody;
	public float gSpeed = -4.9f;
	public float jumpForce = 80f;
	private float jumpSpeed, startPosion, jumHigh;
	private Vector3 shadowPosition;
	public GameObject playerBreak;
	private GameObject _playerBreak;

	private enum PlayerType {
		Idle,
		Run,
		Jump,
		OnAir
	}

	private void Awake () {
		if(animator == null) {
			animator = GetComponent<Animator>(); 
		}
		rigidBody = GetComponent<Rigidbody>();
		_playerBreak = Instantiate(playerBreak);
		GameEvent.gameStart += GameStart;
		GameEvent.gameOver += GameOver;
		GameEvent.gameReset += GameReset;
	}


	void Update() {
		if(animator == null) {
			animator = GetComponent<Animator>(); 
		}

		if(isPlay) {
			// The probe finds colliders within 0.05 of a point 0.11 below the pivot.
			Collider[] c = Physics.OverlapSphere(transform.position - new Vector3(0,0.11f,0),0.05f);
			// Ground contact only turns OnAir into Run, and the first Enemy-tagged hit ends the
			// game and stops the scan.
			if(c.Length > 0 && playerType == PlayerType.OnAir) {
				for(int i =0;i< c.Length; i++) {
					if(c[i].tag == "Enemy") {
						GameEvent.gameOver();
						MyOver();
						break;
					} else {
						playerType = PlayerType.Run;
					}
					
				}
			}else{
				// Any state except Jump becomes OnAir in this branch, so a pending jump survives
				// until the switch consumes it.
				if(playerType!=PlayerType.Jump)playerType = PlayerType.OnAir;
			}

			switch (playerType) {
			case PlayerType.Jump:
				rigidBody.velocity = Vector3.zero;
				jumpSpeed = jumpForce;
				playerType = PlayerType.OnAir;
				animator.SetBool("Jump", true);
				startPosion = transform.position.y;
				JumperGameDate.GetInstance().isJumping = true;
				break;
			case PlayerType.OnAir:
				// Speed changes by gSpeed once per Update call, not per second. From 80 with -4.9,
				// it is 75.1 after one frame and first goes negative on the seventeenth frame, at
				// -3.3.
				jumpSpeed += gSpeed;
				jumHigh = transform.position.y - startPosion;
				Vector3 pos = shadowPosition;
				pos.z = Mathf.Clamp(shadowPosition.z+jumHigh,3.59f,30f);
				break;
			case PlayerType.Run:
				// jumperToRun fires only on the frame the state leaves OnAir, judged by the
				// prvType saved at the end of the previous Update.
				if(prvType == PlayerType.OnAir) {
					GameEvent.jumperToRun();
					JumperGameDate.GetInstance().isJumping = false;
				}
				animator.SetBool("Jump", false);
				jumpSpeed = 0f;
				break;
			}
			rigidBody.velocity = new Vector3(0f, jumpSpeed, 0f);
		}
		prvType = playerType;
	}
	
	private void Jump() {
		if(playerType == PlayerType.Run) {
			playerType = PlayerType.Jump;
			JumperGameDate.GetInstance().isJumping = true;
		}
	}
	private void GameStart() {
		isPlay = true;
		playerType = PlayerType.OnAir;
		animator.SetTrigger("Run");
		GameEvent.topInput += Jump;
	}

	private void GameOver() {
		playerType = PlayerType.Idle;
		jumpSpeed = 0f;
		rigidBody.velocity = Vector3.zero;
		isPlay = false;
		animator.SetTrigger("Idle");
		GameEvent.topInput -= Jump;

	}
	
	private void MyOver() {
		GameEvent.playerDead(this.gameObject);
		StartCoroutine(MyOverWaitTime());
	}
	private void GameReset() {
		isPlay = false;
		playerType = PlayerType.Idle;
		animator.SetTrigger("Idle");
		transform.position = Vector3.zero;
		rigidBody.velocity = Vector3.zero;
	}

	/// <summary>
	/// Waits for two frame ends before placing the break effect at the body, then disables this
	/// object, which also stops its Update.
	/// </summary>
	IEnumerator MyOverWaitTime() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		_playerBreak.SetActive(true);
		_playerBreak.transform.position = transform.position;
		this.gameObject.SetActive(false);
	}

	void OnDestroy() {
		GameEvent.gameStart -= GameStart;
		GameEvent.gameOver -= GameOver;
		GameEvent.gameReset -= GameReset;
		GameEvent.topInput -= Jump;
		Destroy(_playerBreak.gameObject);
	}
}
