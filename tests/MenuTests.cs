/*
 * Checks the menus around a run. The tests cover restarting and returning to the title, the
 * settings screen with the player name and local board, choosing characters and carrying them into
 * the game, the lottery draw that three long runs allow, the draw weights, and the sounds with the
 * mute button. Menus are driven by "click UI" commands, some with a numeric argument, and state is
 * read from object activity, sprite names, PlayerPrefs keys and AudioSource play counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	void Die() {
		Assert.True(Until(() => Obj("ResetButton").activeSelf));
	}

	/// <summary>A run of over 15 s, ended by a cave over the standing slider.</summary>
	void LongRun() {
		Do("wait 3.1");
		Harmless();
		// 15.5 s of play after the 3.1 s countdown keeps each run above the 15 s the doc comment
		// names. Enemies are off, so only the cave can end it.
		Do("wait 15.5");
		CaveOverSlider();
		Die();
	}

	[Fact]
	public void RestartRunsCountdownAgainAndToTitleShowsTitle() {
		StartGame();
		Die();
		Do("click UI GameReset", "wait 0.05");
		Assert.False(Obj("GameOverUI").activeSelf);
		Assert.True(Obj("StartNumber").activeSelf);
		Assert.True(Player("PlayerInsPool_Jumper").activeSelf);
		Assert.True(Player("PlayerInsPool_Slider").activeSelf);
		Do("wait 3.1");
		Assert.True(Data.isPlaying);
		Die();
		Do("click UI ToTitle");
		Assert.True(Obj("TitleButton").activeSelf);
		Assert.False(Obj("GameOverUI").activeSelf);
		Assert.Null(Player("PlayerInsPool_Jumper"));
		Assert.Equal("TitleMusic", Find<AudioSource>("Music").clip.name);
		Assert.True(Find<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void SettingsShowNameAndBoardAndSaveAnEditedName() {
		Do("click UI OpenSetting");
		Assert.Equal("----", Find<InputField>("NameField").text);
		Do("click UI CloseSetting");
		Assert.False(PlayerPrefs.HasKey("PlayerName"));
		Do("net off");
		StartGame();
		Die();
		Do("click UI OpenSetting");
		Assert.Equal("Alice", Find<InputField>("NameField").text);
		// Row 1, cell 1 of the settings board shows the offline run's time with eight decimals, as
		// the game-over board does.
		Assert.Equal(Data.liveTime.ToString("f8"), Obj("SettingBoard").transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text);
		Do("type NameField Bob", "click UI CloseSetting");
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void ChosenCharactersGoIntoTheGame() {
		Do("click UI OpenSetPlayer");
		Assert.True(Obj("JumperPool").transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.True(Obj("SliderPool").transform.GetChild(1).GetChild(0).gameObject.activeSelf);
		Assert.False(Obj("JumperPool").transform.GetChild(2).GetComponent<Button>().interactable);
		Assert.True(Obj("JumperPool").transform.GetChild(2).GetChild(2).gameObject.activeSelf);
		// The argument after each SetPlayer command is the chosen entry. Jumper 1 and Slider 0
		// come back as the in-game objects "Jumper1" and "Slider0".
		Do("click UI SetPlayer001 1", "click UI SetPlayer002 0", "click UI CloseSetPlayer");
		Assert.False(Obj("JumperPool").transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.Equal("Character1", Find<Image>("Player001Icon").sprite.name);
		StartGame();
		Assert.Equal("Jumper1", Player("PlayerInsPool_Jumper").name);
		Assert.Equal("Slider0", Player("PlayerInsPool_Slider").name);
	}

	[Fact]
	public void ThreeLongRunsAllowADrawThatUnlocksACharacter() {
		// The first run does the name entry by hand. Each later run restarts with GameReset, which
		// runs the countdown again, so LongRun's 3.1 s wait covers it every time.
		Do("click UI ButtonStart", "type UserName Alice", "click UI SetUserName", "click UI OverTeach");
		for (int run = 0; run < 3; run++) {
			if (run > 0) Do("click UI GameReset");
			Assert.False(Obj("UnlockTipsGameOver").activeSelf);
			LongRun();
		}
		Assert.True(Obj("UnlockTipsGameOver").activeSelf);
		Do("click UI ToTitle", "click UI OpenSetPlayer");
		Assert.True(Obj("DrawButton").activeSelf);
		Do("click UI OpenLotteryDrawUI", "click UI LotteryDrawAnimation 1");
		string drawn = Find<Image>("Lottery1").sprite.name;
		// The drawn number is the last character of the sprite name read as a digit; for example,
		// a name ending in "4" gives 4. Only one-digit numbers can be read this way.
		int number = drawn[drawn.Length - 1] - '0';
		Assert.Equal(1, PlayerPrefs.GetInt("UsePlayer_" + number));
		// Lottery1's second child is expected to be shown only when the drawn number is above 1.
		Assert.Equal(number > 1, Obj("Lottery1").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(0, Data.timeToLotteryDraw);
		Assert.False(Obj("UnlockTips").activeSelf);
		Do("wait 0.7", "click UI CloseLotteryDrawUI");
		Assert.True(Obj("PlayerSetUI").activeSelf);
		Assert.False(Obj("DrawButton").activeSelf);
		Assert.True(Obj("JumperPool").transform.GetChild(number).GetComponent<Button>().interactable);
	}

	[Fact]
	public void DrawFollowsTheWeights() {
		UnlockPlayer draw = Find<UnlockPlayer>("UI");
		Data.playerUnlockWeight.Add(new JumperGameDate.PlayerUnlockWeight { playerNumber = 3, Weight = 0 });
		Data.playerUnlockWeight.Add(new JumperGameDate.PlayerUnlockWeight { playerNumber = 4, Weight = 1 });
		Data.playerUnlockWeight.Add(new JumperGameDate.PlayerUnlockWeight { playerNumber = 6, Weight = 3 });
		int[] count = new int[7];
		for (int i = 0; i < 4000; i++) count[draw.UnlockPlayerFinishCondition()]++;
		Assert.Equal(0, count[3]);
		Assert.Equal(4000, count[4] + count[6]);
		Assert.InRange(count[6] / 4000.0, 0.7, 0.8);
	}

	[Fact]
	public void SoundsFollowTheirEventsAndTheSoundButtonMutes() {
		Do("click UI ButtonStart");
		Assert.Equal(1, Find<AudioSource>("PressSound").playCount);
		Assert.False(Find<AudioSource>("Music").isPlaying);
		Do("type UserName Alice", "click UI SetUserName", "click UI OverTeach", "wait 3.1");
		Assert.Equal(3, Find<AudioSource>("CountDownSound").playCount);
		Assert.Equal(1, Find<AudioSource>("CountDownLastSound").playCount);
		Do("key S 0.05", "wait 0.1");
		Assert.NotEqual(0, Find<AudioSource>("JumpSound").playCount);
		Do("wait 1", "key J 0.3", "wait 0.1");
		Assert.True(Find<AudioSource>("SlideSound").isPlaying);
		Do("wait 0.3");
		Assert.False(Find<AudioSource>("SlideSound").isPlaying);
		Die();
		Assert.True(Find<AudioSource>("HurtSound").isPlaying);
		Do("click UI CloseSound");
		// CloseSound toggles the listener volume between 0 and 1 and swaps the button sprite to
		// "SoundOff" while muted.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SoundOff", Find<Image>("SoundButton").sprite.name);
		Do("click UI CloseSound");
		Assert.Equal(1f, AudioListener.volume);
	}
}
