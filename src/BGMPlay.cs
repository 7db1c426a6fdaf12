/*
 * Plays music and sound effects in response to GameEvent notifications. The title and game music
 * share the one bgm source and swap its clip. Game over stops the music and the effects and plays
 * the hurt sound. The jump and slide effects play only while JumperGameDate reports play in
 * progress. Start subscribes every handler, and OnDestroy removes the same set so that events no
 * longer reach a destroyed object.
 */
using UnityEngine;

public class BGMPlay : MonoBehaviour {
    //背景音乐
	public AudioClip bgmClip;
	public AudioClip titleClip;
    //背景音乐组件
	public AudioSource bgm;
    //跳跃音效组件
	public AudioSource jumperSound;
    //下滑音效组件
	public AudioSource sliderSound;
    //受伤音效组件
	public AudioSource hurtSound;
	//游戏开始点击其他地方音效组件
	public AudioSource pressStartSound;

	public AudioSource countDownNormal;
	public AudioSource countDownLast;

	bool isJumping;
	bool isSliding;

	void Start () {
        
		GameEvent.gameStart+=GameStart;                  //添加监听事件
		GameEvent.gameOver+=GameOver;                  //添加监听事件
		GameEvent.downInput+=SliderSoundPlay;
		GameEvent.topInput+=JumperSoundPlayer;
		GameEvent.sliderStandUp+=SliderStandUp;
		GameEvent.toTitle+=ToTitle;
		// toTitle and returnToTitle share the same handler, so both lead to the title music.
		GameEvent.returnToTitle+=ToTitle;
		GameEvent.pressStart+=PressStart;

		GameEvent.countDownNormal+=CountDownSoundNormal;
		GameEvent.countDownLast+=CountDownSoundLast;
	}

	void OnDestroy() {
		GameEvent.gameStart-=GameStart;
		GameEvent.gameOver-=GameOver;
		GameEvent.downInput-=SliderSoundPlay;
		GameEvent.topInput-=JumperSoundPlayer;
		GameEvent.sliderStandUp-=SliderStandUp;
		GameEvent.toTitle-=ToTitle;
		GameEvent.returnToTitle-=ToTitle;
		GameEvent.pressStart-=PressStart;
		GameEvent.countDownNormal-=CountDownSoundNormal;
		GameEvent.countDownLast-=CountDownSoundLast;
	}

	/// <summary>
	/// 点击屏幕继续游戏时执行
	/// </summary>
	void PressStart(){
		pressStartSound.Play();
		// The press sound plays on its own source, so stopping bgm does not cut it off.
		bgm.Stop();

	}

	void ToTitle(){
		// Pitch is reset here and in GameStart and GameOver, so any earlier pitch change does not
		// carry into the next track.
		bgm.pitch =1.0f;
		// The clip is swapped only when it differs, but Play always restarts the source from the
		// beginning.
		if(bgm.clip!=titleClip){
			bgm.clip =titleClip;
		}
		bgm.Play();

	}

    void GameStart(){
		bgm.pitch =1.0f;
		if(bgm.clip!=bgmClip){
			bgm.clip =bgmClip;
		}
		bgm.Play();
	}

	void GameOver(){
		bgm.pitch =1.0f;
        bgm.Stop();
        hurtSound.Play();
		// The effect sources are stopped so that a slide or jump sound does not continue past game
		// over.
		sliderSound.Stop();
		jumperSound.Stop();
	}

    //检索状态，播放下滑声音
	void SliderSoundPlay(){
        // Three checks must pass: play is in progress, the slide sound is silent, and the shared
        // isSliding flag is set. The flag is then cleared, so another downInput plays the sound
        // only after something sets it again.
        if (JumperGameDate.GetInstance().isPlaying&&!sliderSound.isPlaying&&JumperGameDate.GetInstance().isSliding)
        {
            sliderSound.Play();
			
			JumperGameDate.GetInstance().isSliding=false;
        }
	}

	void SliderStandUp(){			
		
		sliderSound.Stop();
	}

	void JumperSoundPlayer(){
		// The jump sound is skipped while JumperGameDate reports a jump or while this source is
		// already sounding.
		if (JumperGameDate.GetInstance().isPlaying&&!jumperSound.isPlaying&&!JumperGameDate.GetInstance().isJumping)
        {
			jumperSound.PlayOneShot(jumperSound.clip);
        }
	}
	public void CountDownSoundNormal(){
		countDownNormal.PlayOneShot(countDownNormal.clip);
	}

	public void CountDownSoundLast(){
		countDownLast.PlayOneShot(countDownLast.clip);
	}
}
