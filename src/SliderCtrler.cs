/*
 * Controls the sliding runner through four states. While playing, Update probes with overlap
 * spheres. When running, a first hit tagged Enemy ends the game. When sliding, a StandUp hit
 * returns the runner to running, and a Floor hit schedules a delayed overhead check. Press and
 * release input arrive through static events bound one frame after gameStart and dropped on
 * gameOver. A death shows a break effect that is created once in Awake.
 */
using UnityEngine;
using System.Collections;

public class SliderCtrler : MonoBehaviour {
    //google分析
    public GoogleAnalyticsV4 googleAnalytics;
    //动作控制
    public Animator animator;

    //自身控制
    private enum PlayerState {
        Idle,  //待机 
        Run,   //奔跑
        RunWithTouch,   //触地奔跑
        Slider  //滑行
    }

    private PlayerState playerState;
    //死亡碎片
    public GameObject playerBreak;
    private GameObject _playerBreak;
    //障碍层
    public LayerMask laymask; 
	// Use this for initialization
	void Awake () {
        if (animator == null) {
            animator = this.GetComponent<Animator>();
        }
        animator.SetTrigger("Idle");

        _playerBreak = Instantiate(playerBreak);

        //事件绑定
        GameEvent.gameStart += GameStart;
        GameEvent.gameOver += GameOver;
        GameEvent.gameReset += GameReset;
	}

    // Update is called once per frame
    void Update() {
        if (animator == null) {
            animator = this.GetComponent<Animator>();
        }

        if (JumperGameDate.GetInstance().isPlaying) {
            Collider[] _collider = null;
            if (playerState == PlayerState.Run || playerState == PlayerState.RunWithTouch) {
                 // The probe has radius 3 and is centred 5 units above the runner, and only the
                 // tag of the first collider returned decides the outcome.
                 _collider = Physics.OverlapSphere(new Vector3(this.transform.position.x, this.transform.position.y + 5, transform.position.z), 3);
                 if (_collider.Length > 0 && _collider[0].tag == "Enemy")
                 {
                     // All subscribers hear gameOver first, which also sets this runner to Idle.
                     // MyOver then broadcasts the death and plays the break effect.
                     GameEvent.gameOver.Invoke();
                     MyOver();
                 }

                  // Editor-only visual that draws a diagonal across the box bounding the probe
                  // sphere.
                  Debug.DrawLine(
                    new Vector3(this.transform.position.x - 3f, this.transform.position.y + 5 - 3f, transform.position.z - 3f),
                    new Vector3(this.transform.position.x + 3f, this.transform.position.y + 5 + 3f, transform.position.z + 3f)
                     , Color.red);
            }
            else if (playerState == PlayerState.Slider) {
                 _collider = Physics.OverlapSphere(new Vector3(this.transform.position.x, this.transform.position.y, transform.position.z), 2);

                 if (_collider.Length > 0 && _collider[0].tag == "StandUp")
                 {
                     GameEvent.sliderStandUp.Invoke();
                     animator.SetBool("Run", true);
                     playerState = PlayerState.RunWithTouch;
                    JumperGameDate.GetInstance().isSliding = false;
                 }
                 if ( _collider.Length > 0 && _collider[0].tag == "Floor")
                {
                    // Started by name so that DownRelase can cancel it with StopCoroutine. Each
                    // frame that sees a Floor hit starts another copy.
                    StartCoroutine("standUp");
                }

                
            }
        }
	}

    //触地奔跑调整
    IEnumerator standUp()
    {
        //等场景移动
        yield return new WaitForSeconds(0.3f);
        // After the 0.3 second wait, the overhead probe decides the state. An Enemy first hit
        // keeps the slide, no hit at all resumes running, and any other first hit leaves the state
        // unchanged.
        Collider[] _collider = Physics.OverlapSphere(new Vector3(this.transform.position.x, this.transform.position.y + 5, transform.position.z), 3);

        if (_collider.Length > 0)
        {
            if (_collider[0].tag == "Enemy")
            {
                animator.SetBool("Run", false);
                playerState = PlayerState.Slider;
            }
        }
        else {

            animator.SetBool("Run", true);
            playerState = PlayerState.RunWithTouch;
        }
    }

    //输入控制
    void SetSlider() {
        // Sliding can only be entered from Run, so RunWithTouch must be released back to Run
        // before another slide.
        if (playerState == PlayerState.Run) {
            animator.SetBool("Run", false);
            playerState = PlayerState.Slider;
            JumperGameDate.GetInstance().isSliding = true;
        }    
    }

    void DownRelase() {
        if (playerState == PlayerState.RunWithTouch || playerState == PlayerState.Slider) {
            GameEvent.sliderStandUp.Invoke();
            animator.SetBool("Run", true);
            playerState = PlayerState.Run;
            StopCoroutine("standUp");
            JumperGameDate.GetInstance().isSliding = false;
        }
    }

    void GameStart() {
        JumperGameDate.GetInstance().isPlaying = true;
        playerState = PlayerState.Run;
        animator.SetTrigger("ToRun");
        animator.SetBool("Run", true);
        // StartCoroutine cannot run on an inactive object, so input binding is skipped when this
        // runner is disabled.
        if (this.isActiveAndEnabled)
        {
            StartCoroutine(LoadEvent());
        }
      
    }

    IEnumerator LoadEvent() {
        // Handlers are attached only after the current frame ends, so no input event raised
        // earlier in the gameStart frame reaches them.
        yield return new WaitForEndOfFrame();
        GameEvent.downInput += SetSlider;
        GameEvent.downRelase += DownRelase;
    }

    void GameOver() {
        playerState = PlayerState.Idle;
        animator.SetBool("Run", false);
        animator.SetTrigger("Idle");
        GameEvent.downInput -= SetSlider;
        GameEvent.downRelase -= DownRelase;
    }

    void MyOver() {
        GameEvent.playerDead.Invoke(this.gameObject);
        StartCoroutine(MyOverWaitTime());
    }

    void GameReset() {
        animator.SetBool("Run", false);
        animator.SetTrigger("Idle");
        playerState = PlayerState.Idle;
        JumperGameDate.GetInstance().isPlaying = false;
    }

    IEnumerator MyOverWaitTime() {
        yield return new WaitForEndOfFrame();
        // The runner stays visible for two more frame ends. Then the break effect is placed where
        // the runner stands and the runner is hidden.
        yield return new WaitForEndOfFrame();
        _playerBreak.SetActive(true);
        _playerBreak.transform.position = this.transform.position;
        this.gameObject.SetActive(false);
    }

    void OnDestroy() {
        GameEvent.gameStart -= GameStart;
        GameEvent.gameOver -= GameOver;
        GameEvent.gameReset -= GameReset;
        GameEvent.downInput -= SetSlider;
        GameEvent.downRelase -= DownRelase;
        // This runner owns the break object: it is created in Awake and destroyed here.
        Destroy(_playerBreak.gameObject);
    }
}
