/*
 * Checks the game-over score boards: the survival timer text, the local top five kept in
 * PlayerPrefs under keys "0" to "4", the world board reached through BmobUnity, the fallback to
 * the local board when the network is off or a request is refused, the death picture and the
 * upload of the local best from the settings menu. Most tests start a run with StartGame, wait
 * with Die for the reset button, then read board cells by child index and the '|'-separated
 * PlayerPrefs records. In these records field 1 holds the time, field 2 the name and field 3 the
 * upload ID, which is "00000000" when nothing was uploaded. An empty BmobUnity.ApplicationId is
 * how these tests get a request refused, and setting Scenes.ApplicationId back lets requests
 * succeed again.
 */
using System.Linq;
using cn.bmob.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest {
	/// <summary>
	/// Text of one board cell: the board's row-th child, that row's cell-th child, then that cell's
	/// first child. As these tests read it, row 1 is the top entry, cell 0 the name and cell 1 the
	/// time.
	/// </summary>
	static Text Row(string board, int row, int cell) {
		return Obj(board).transform.GetChild(row).GetChild(cell).GetChild(0).GetComponent<Text>();
	}

	/// <summary>
	/// Runs frames for up to 60 s of game time until the reset button shows, and fails the test if
	/// it never does.
	/// </summary>
	void Die() {
		Assert.True(Until(() => Obj("ResetButton").activeSelf));
	}

	[Fact]
	public void TimerTextShowsSurvivalTime() {
		StartGame();
		Do("wait 1");
		double shown = Data.liveTime;
		Assert.InRange(shown, 1.0, 1.2);
		Do("wait 0.01");
		Assert.Equal(shown.ToString("f6"), TextOf("LiveTime"));
	}

	[Fact]
	public void OfflineRunGoesIntoLocalTopFive() {
		Do("net off");
		StartGame();
		Die();
		Assert.Equal("Loacl Rank", TextOf("GameOverTitle"));
		Assert.Equal(Data.liveTime.ToString("f8"), Row("ScoreBoard", 1, 1).text);
		// The new entry's time cell is expected to carry the blue channel of Color(0.2, 0.6, 0.8).
		Assert.Equal(new Color(0.2f, 0.6f, 0.8f).b, Row("ScoreBoard", 1, 1).color.b);
		Assert.Equal("------", Row("ScoreBoard", 2, 1).text);
		Assert.Equal("Alice", PlayerPrefs.GetString("0").Split('|')[2]);
		// A reloaded game scene leaves no handler of the old one: the next run is recorded once.
		Scenes.Load(1);
		Do("click UI ButtonStart", "click UI OverTeach", "wait 3.1");
		Die();
		// Two runs fill slots "0" and "1" only. If a handler left over from the first scene
		// recorded the second run a second time, slot "2" would hold a time instead of "------".
		Assert.Equal("------", PlayerPrefs.GetString("2").Split('|')[1]);
	}

	[Fact]
	public void LocalTopFiveKeepsTheBestFiveAndSkipsEmptySlots() {
		JumperGameDate d = Data;
		d.StartPlayerDate();
		Assert.Equal(0, d.SetPlayerDate("a", 5, "00000000"));
		foreach (double t in new double[] { 7, 3, 9, 1 }) d.SetPlayerDate("b", t, "00000000");
		Assert.Equal(5, d.SetPlayerDate("c", 0.5, "00000000"));
		Assert.Equal(1, d.SetPlayerDate("d", 8, "00000000"));
		string[] times = Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString(i.ToString()).Split('|')[1]).ToArray();
		Assert.Equal(new[] { "9", "8", "7", "5", "3" }, times);
	}

	[Fact]
	public void OnlineRunIsRankedOnTheWorldBoard() {
		StartGame();
		Die();
		Assert.Equal("World Rank", TextOf("GameOverTitle"));
		Assert.Equal("Alice", Row("ScoreBoard", 1, 0).text);
		Assert.Equal(0, Data.rank);
		Assert.Equal(Data.uploadID, PlayerPrefs.GetString("0").Split('|')[3]);
		Do("click UI GameReset", "wait 3.1");
		Die();
		Assert.Equal(2, Data.playerDatetable.Count);
		Assert.NotEqual("------", Row("ScoreBoard", 2, 0).text);
	}

	[Fact]
	public void RefusedRequestFallsBackToLocalBoard() {
		Find<BmobUnity>("UI").ApplicationId = "";
		StartGame();
		Die();
		Assert.Equal("Loacl Rank", TextOf("GameOverTitle"));
		Assert.False(Obj("Connecting").activeSelf);
		Assert.Equal("00000000", PlayerPrefs.GetString("0").Split('|')[3]);
	}

	[Fact]
	public void FullTableReplacesItsLowestRowWhenTheRunPlaces() {
		WriteIn table = Find<WriteIn>("UI");
		foreach (double t in new double[] { 1000, 2000, 0.5 }) table.Creat(t, "earlier");
		StartGame();
		Find<BmobUnity>("UI").ApplicationId = "";
		Die();
		Find<BmobUnity>("UI").ApplicationId = Scenes.ApplicationId;
		UIEvent ui = Find<UIEvent>("UI");
		ui.StartCoroutine((System.Collections.IEnumerator)typeof(UIEvent).GetMethod("UpdateToSev", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(ui, new object[] { Data.liveTime, 3 }));
		table.GetTableLenght();
		Assert.Equal(3, Data.TableLength);
		Assert.Equal(2, Data.rank);
		Assert.Equal(new[] { "2000.000000", "1000.000000", Data.liveTime.ToString("f6") }, Enumerable.Range(1, 3).Select(i => Row("ScoreBoard", i, 1).text));
	}

	[Fact]
	public void DeathPictureIsTheDeadCameraImage() {
		StartGame();
		Die();
		Texture picture = Find<RawImage>("DeathImage").texture;
		Assert.Equal(512, picture.width);
		Assert.Equal(256, picture.height);
		Assert.False(Obj("DeadCamera").activeSelf);
	}

	[Fact]
	public void UploadSendsLocalBestOnceThenShowsItExists() {
		// With no score yet, or with the request refused, the message can still be closed.
		Do("click UI OpenSetting", "click UI UploadLoaclDate");
		Assert.True(Obj("UploadClose").activeSelf);
		Do("click UI CloseUploadMessageUI", "click UI CloseSetting", "net off");
		StartGame();
		Die();
		// The request is refused here, so the message must still offer its close button and must
		// not stay on "connecting".
		Find<BmobUnity>("UI").ApplicationId = "";
		Do("net on", "click UI OpenSetting", "click UI UploadLoaclDate");
		Assert.True(Obj("UploadClose").activeSelf);
		Assert.False(Obj("UploadConnecting").activeSelf);
		Find<BmobUnity>("UI").ApplicationId = Scenes.ApplicationId;
		Do("click UI CloseUploadMessageUI", "click UI UploadLoaclDate");
		Assert.Equal("0", TextOf("UploadRank"));
		Assert.StartsWith("Player:Alice", TextOf("UploadDate"));
		Assert.Equal(Data.uploadID, PlayerPrefs.GetString("0").Split('|')[3]);
		Assert.False(Obj("DateExists").activeSelf);
		// A second upload of the same best score is expected to show DateExists instead of sending
		// it again.
		Do("click UI CloseUploadMessageUI", "click UI UploadLoaclDate");
		Assert.True(Obj("DateExists").activeSelf);
		Assert.True(Obj("UploadClose").activeSelf);
	}
}
