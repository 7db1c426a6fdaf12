/*
 * Checks how road pieces are laid, moved, sped up or slowed and returned to their pools. Enemies
 * are turned off so that runs last long enough. InUse lists the active children of a pool. The
 * tests compare their z positions with the lines the game is expected to use: pieces stay below z
 * 79 and some pass -55.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : GameTest {
	/// <summary>
	/// Active children of the named pool's transform, in child order; inactive ones are taken as
	/// pooled and unused.
	/// </summary>
	static GameObject[] InUse(string pool) {
		Transform t = Obj(pool).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
	}

	[Fact]
	public void RoadsAreLaidAheadAndRecycledPastTheLine() {
		StartGame();
		Harmless();
		GameObject first = InUse("JumperRoadPool").OrderByDescending(g => g.transform.position.z).First();
		Do("wait 1");
		Assert.True(first.transform.position.z < 0f);
		Do("wait 8");
		Assert.All(InUse("JumperRoadPool"), g => Assert.True(g.transform.position.z < 79f));
		Assert.Contains(InUse("JumperRoadPool"), g => g.transform.position.z < -55f);
		Assert.NotEmpty(InUse("SeaPool"));
		Assert.All(InUse("CaveRoadPool"), g => Assert.True(g.transform.position.z > -50f));
		Assert.NotEmpty(InUse("CaveInPool"));
		Assert.True(Data.roadMoveSpeed > 0.6f);
	}

	[Fact]
	public void SpeedTurnsAbove2Point3AndBelow0Point5() {
		StartGame();
		Harmless();
		Data.roadMoveSpeed = 2.2999f;
		Do("wait 0.1");
		float high = Data.roadMoveSpeed;
		Do("wait 0.1");
		Assert.True(Data.roadMoveSpeed < high);
		Data.roadMoveSpeed = 0.5001f;
		Do("wait 0.1");
		float low = Data.roadMoveSpeed;
		Do("wait 0.1");
		Assert.True(Data.roadMoveSpeed > low);
	}

	[Fact]
	public void SeaPieceGoesBackOnItsOwnLine() {
		StartGame();
		Harmless();
		Assert.True(Until(() => InUse("SeaPool").Length > 0));
		GameObject sea = InUse("SeaPool")[0];
		// The road piece just ahead of the sea piece, the one with the next higher z, is expected
		// to be recycled first. The sea piece is only returned later, at a z of 79 or more.
		GameObject before = InUse("JumperRoadPool").Where(g => g.transform.position.z > sea.transform.position.z).OrderBy(g => g.transform.position.z).First();
		Assert.True(Until(() => !before.activeSelf));
		Assert.True(sea.activeSelf);
		Assert.True(Until(() => !sea.activeSelf));
		Assert.True(sea.transform.position.z >= 79f);
	}

	[Fact]
	public void CleanUpRecyclesEverySegmentBeforeTheRoadIsLaidAgain() {
		int caveRoads = InUse("CaveRoadPool").Length;
		StartGame();
		Assert.True(Until(() => Obj("ResetButton").activeSelf));
		int created = Obj("JumperRoadPool").transform.childCount;
		Do("click UI GameReset", "wait 0.05");
		// A reset is expected to leave exactly 8 jumper roads and the starting number of cave
		// roads, with no sea or cave-in pieces. Reused pool children mean no new ones are created,
		// and the jumper is put back at y 0.
		Assert.Equal(8, InUse("JumperRoadPool").Length);
		Assert.Equal(caveRoads, InUse("CaveRoadPool").Length);
		Assert.Empty(InUse("SeaPool"));
		Assert.Empty(InUse("CaveInPool"));
		Assert.Equal(created, Obj("JumperRoadPool").transform.childCount);
		Assert.Equal(Vector3.zero.y, Player("PlayerInsPool_Jumper").transform.position.y);
		Do("wait 3.1");
		Assert.True(Data.isPlaying);
	}
}
