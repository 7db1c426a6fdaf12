/*
 * Checks a run from the controls' side. The tests cover the start flow through name entry,
 * tutorial and countdown, the jumper's jump, landing and fall into the sea, death on an Enemy box,
 * and the slider's slide under a cave and standing up again. Input comes from "key", "touch" and
 * "wait" commands. State is read from the active pool children, their positions and the Animator's
 * "Jump" and "Run" flags.
 */
using Com.Sollaza001.Pool.U3D;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest {
	[Fact]
	public void StartGoesThroughNameTutorialAndCountdown() {
		// Clicking SetUserName with no name typed is expected to leave the name screen open.
		Do("click UI ButtonStart", "click UI SetUserName");
		Assert.True(Obj("SetNameUI").activeSelf);
		Do("type UserName Alice", "click UI SetUserName");
		Assert.Equal("Alice", PlayerPrefs.GetString("PlayerName"));
		Assert.True(Obj("Tutorial").activeSelf);
		// Not playing at 2.9 s but playing 0.5 s later puts the end of the countdown between 2.9
		// and 3.4 s. liveTime above 0.3 s confirms that time counts from there.
		Do("click UI OverTeach", "wait 2.9");
		Assert.False(Data.isPlaying);
		float z = Player("JumperRoadPool").transform.position.z;
		Do("wait 0.5");
		Assert.True(Data.isPlaying);
		Assert.True(Player("JumperRoadPool").transform.position.z > z);
		Assert.True(Data.liveTime > 0.3);
		Assert.Equal("GameMusic", Find<AudioSource>("Music").clip.name);
		Assert.True(Find<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void JumperJumpsLandsAndDiesInTheSea() {
		StartGame();
		GameObject jumper = Player("PlayerInsPool_Jumper");
		// In these tests a touch at x 900 drives the jumper, while a touch at x 100 drives the
		// slider.
		Do("touch 900 500 0.1", "wait 0.2");
		Assert.True(jumper.transform.position.y > 1f);
		Do("wait 0.6");
		// About 0.8 s after the touch the jumper is expected to be back at exactly y 0, with its
		// "Jump" flag cleared.
		Assert.Equal(0f, jumper.transform.position.y);
		Assert.False(jumper.GetComponent<Animator>().GetBool("Jump"));
		Do("wait 0.55", "key S 0.1", "wait 0.2");
		Assert.True(jumper.transform.position.y > 1f);
		// After the later jump, frames run until the jumper is deactivated. It is expected to end
		// at y -4 with the game-over screen and the JumperBreak object shown.
		Assert.True(Until(() => !jumper.activeSelf));
		Assert.Equal(-4f, jumper.transform.position.y);
		Assert.True(Obj("GameOverUI").activeSelf);
		Assert.True(Obj("JumperBreak").activeSelf);
	}

	[Fact]
	public void EnemyBoxThatIsNotTheFirstHitEndsTheGame() {
		StartGame();
		GameObject jumper = Player("PlayerInsPool_Jumper");
		GameObject reef = new GameObject("Reef");
		reef.tag = "Enemy";
		// The 6 by 1 by 6 box at y -0.5 spans y -1 to 0 and x and z from -3 to 3. Its top is at
		// the jumper's standing height of 0, and the Enemy tag set above makes it deadly.
		reef.AddComponent<BoxCollider>().size = new Vector3(6f, 1f, 6f);
		reef.transform.position = new Vector3(0f, -0.5f, 0f);
		Do("wait 0.1");
		Assert.False(jumper.activeSelf);
	}

	[Fact]
	public void SliderSlidesUnderCaveAndDiesStandingInIt() {
		StartGame();
		Harmless();
		GameObject slider = Player("PlayerInsPool_Slider");
		Do("key J 0.5", "wait 0.6");
		Assert.True(slider.GetComponent<Animator>().GetBool("Run"));
		Do("touch 100 500 1.1", "wait 0.1");
		Assert.False(slider.GetComponent<Animator>().GetBool("Run"));
		CaveOverSlider();
		Do("wait 0.5");
		Assert.True(slider.activeSelf);
		Do("wait 0.6");
		Assert.False(slider.activeSelf);
		Assert.True(Obj("GameOverUI").activeSelf);
	}

	[Fact]
	public void SliderStandsUpOnStandUpBoxAndAfterFloorWithNothingOverhead() {
		StartGame();
		Harmless();
		GameObject slider = Player("PlayerInsPool_Slider");
		Animator animator = slider.GetComponent<Animator>();
		Do("key J 1.2", "wait 0.1");
		GameObject floor = Find<U3DAutoRestoreObjectPool>("CaveLastPool").Take().Get();
		floor.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
		floor.transform.position = new Vector3(0f, -155f, slider.transform.position.z);
		Do("wait 0.2");
		Assert.False(animator.GetBool("Run"));
		Do("wait 0.7");
		Assert.True(animator.GetBool("Run"));
		Do("wait 0.3", "key J 1", "wait 0.1");
		Assert.False(animator.GetBool("Run"));
		GameObject standUp = Find<U3DAutoRestoreObjectPool>("CaveLastRoadPool").Take().Get();
		standUp.transform.position = new Vector3(0f, -155f, slider.transform.position.z - 5f);
		Do("wait 0.05");
		Assert.True(animator.GetBool("Run"));
	}
}
