/*
 * Holds game-wide state and settings in one shared instance returned by GetInstance, and keeps a
 * local top-five score table in PlayerPrefs. StartPlayerDate writes blank rows into keys "0" to
 * "4" and sets up the UsePlayer_ flags. SetPlayerDate merges a new result into that table and
 * reports its place. Each row is a single string holding save time, live time, user name and
 * object id, separated by '|'.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumperGameDate : MonoBehaviour {

	JumperGameDate() {}
	/// <summary>
	/// Built with new through the private constructor, and GetInstance always returns this one
	/// object regardless of any scene component.
	/// </summary>
	private static readonly JumperGameDate instance = new JumperGameDate();
	public static JumperGameDate GetInstance() {
		return instance;
	}

	public int changeSceneTimes = 5;
	public int changeMaxTimes = 1;
	public int MaxUsefulPlayer = 7;
	public int maxSceneNumber = 2;
	public bool firstTimePlay = true;
	public bool firstTimeStart = true;
	public int allowLotteryTime = 3;

	public int sceneNumber;
	public int prveSceneNumber;

	/// <summary>
	/// These are the field values of an empty row; when reading, NULLLIVETIME in the second field
	/// marks a row as empty.
	/// </summary>
	private const string NULLTIME = "-- / -- / ---- --:--:-- --";
	private const string USERNAME = "---------";
	private const string NULLLIVETIME = "------";
	private const string NULLID = "00000000";

	public bool isPlaying;
	public bool isSliding;
	public bool isJumping;
	public int timeToLotteryDraw;
	public int rank;
	public int TableLength;
	public string objectID;
	public string uploadID;
	public bool dateExists;

	public class PlayerUnlockWeight{
		public int playerNumber;
		public int Weight;
	}
	public List<PlayerUnlockWeight> playerUnlockWeight = new List<PlayerUnlockWeight>();

	public class PlayerUnlockCondition{
		public int playerNumber;
		public double unloackPlayTime;
	}
	
	private struct PlayerDate { 
		public string saveTime;
		public double liveTime;
		public string username;
		public string objectID;
	}
	
	public int Player001 = 0;
	public int Player002 = 1;
	
	public float roadMoveSpeed {get;set;}
	public double liveTime { get;set; }
	public float allplayerTime;

	public List<PlayerDatetable> playerDatetable = new List<PlayerDatetable>();
	public List<PlayerUnlockCondition> playerUnlockCondition = new List<PlayerUnlockCondition>();
	List<PlayerDate> _playDateTmp = new List<PlayerDate>();
	
	/// <summary>
	/// Overwrites all five score rows with blanks, so calling it clears any existing records.
	/// </summary>
	public void StartPlayerDate() {
		for(int i =0; i< 5; i++) {
			PlayerPrefs.SetString(i+string.Empty ,NULLTIME+"|"+NULLLIVETIME+"|"+USERNAME+"|"+NULLID);
		}

		// Missing flags start at 0 and existing ones are kept, except players 0 and 1, which are
		// always set to 1.
		for(int i =0; i< MaxUsefulPlayer; i++) {
			if(!PlayerPrefs.HasKey("UsePlayer_" + i)) {
				PlayerPrefs.SetInt ("UsePlayer_" + i,0);
			}
		}
		PlayerPrefs.SetInt ("UsePlayer_" + 0,1);
		PlayerPrefs.SetInt ("UsePlayer_" + 1,1);
	}

	public void CheckPlayerDate() {
	
		for(int i =0; i< MaxUsefulPlayer; i++) {
			if(!PlayerPrefs.HasKey("UsePlayer_" + i)) {
				PlayerPrefs.SetInt ("UsePlayer_" + i,0);
			}
		}
		PlayerPrefs.SetInt ("UsePlayer_" + 0,1);
		PlayerPrefs.SetInt ("UsePlayer_" + 1,1);
	}

	public int SetPlayerDate(string date , double livetime,string id) {
		PlayerDate Date_5 = new PlayerDate();
		Date_5.username = PlayerPrefs.GetString("PlayerName");
		Date_5.saveTime = date;
		Date_5.liveTime = livetime;
		Date_5.objectID = id;
		_playDateTmp.Clear();
		
		for(int i =0; i<5 ; i++) {
			PlayerDate Date_i = new PlayerDate();
			string[] rank_i = PlayerPrefs.GetString(i + string.Empty).Split('|');
			Date_i.saveTime = rank_i[0];
			// Blank rows are skipped. Filled rows parse the stored time with float.Parse, so the
			// second field must hold a number.
			if( rank_i[1] != NULLLIVETIME) {
				Date_i.liveTime = float.Parse(rank_i[1]);
				Date_i.username = rank_i[2];
				Date_i.objectID = rank_i[3];
				_playDateTmp.Add(Date_i);
			}else {
				continue;
			}
		}
		
		_playDateTmp.Add(Date_5);
		// Returns 1 when a is smaller, which sorts the list by liveTime in descending order.
		_playDateTmp.Sort((PlayerDate a,PlayerDate b)=>{
			int i =0;
			if(a.liveTime < b.liveTime) {
				i = 1;
			}else if(a.liveTime == b.liveTime){
				i = 0;
			} else {
				i = -1;
			}
			return i;
		});
		
		// Writes back at most five rows. With two stored scores plus a new one, three rows are
		// rewritten and the remaining keys keep their contents.
		for(int i = 0; i<((5 <_playDateTmp.Count) ? 5 : _playDateTmp.Count);i++) {
			PlayerPrefs.SetString(i + string.Empty,
			                      _playDateTmp[i].saveTime + '|'
			                      + _playDateTmp[i].liveTime + '|'
			                      + _playDateTmp[i].username + '|'
			                      + _playDateTmp[i].objectID);
		}
		
		// Gives the zero-based place of the first row whose time equals livetime. For example,
		// stored 30 and 20 plus a new 25 sort to 30, 25, 20 and return 1.
		return _playDateTmp.FindIndex(s=>{return s.liveTime == livetime;});
	}

	/// <summary>
	/// Each call appends seven entries, one for each player number 0 to 6, with weights summing to
	/// 88; the list is not cleared first.
	/// </summary>
	public void SetPlayerUnlockWeight() {
		PlayerUnlockWeight weight01 = new PlayerUnlockWeight();
		weight01.playerNumber = 0;
		weight01.Weight = 20;
		PlayerUnlockWeight weight02 = new PlayerUnlockWeight();
		weight02.playerNumber = 1;
		weight02.Weight = 20;
		PlayerUnlockWeight weight03 = new PlayerUnlockWeight();
		weight03.playerNumber = 2;
		weight03.Weight = 17;
		PlayerUnlockWeight weight04 = new PlayerUnlockWeight();
		weight04.playerNumber = 3;
		weight04.Weight = 10;
		PlayerUnlockWeight weight05 = new PlayerUnlockWeight();
		weight05.playerNumber = 4;
		weight05.Weight = 7;
		PlayerUnlockWeight weight06 = new PlayerUnlockWeight();
		weight06.playerNumber = 5;
		weight06.Weight = 10;
		PlayerUnlockWeight weight07 = new PlayerUnlockWeight();
		weight07.playerNumber = 6;
		weight07.Weight = 4;
		playerUnlockWeight.Add(weight01);
		playerUnlockWeight.Add(weight02);
		playerUnlockWeight.Add(weight03);
		playerUnlockWeight.Add(weight04);
		playerUnlockWeight.Add(weight05);
		playerUnlockWeight.Add(weight06);
		playerUnlockWeight.Add(weight07);
	}
}
