/*
 * Keeps one hidden instance of every jumper and slider prefab under two pool objects and shows the
 * pair selected by the shared game data. Start builds the pools and subscribes to gameReset,
 * toTitle and setPlayer, and OnDestroy removes those subscriptions. The handlers index the
 * instance lists with Player001 and Player002, so those values must stay below the list counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState : MonoBehaviour {
	public GameObject[] JumperPlayerList;
	public GameObject[] SliderPlayerList;
	private GameObject PlayerInsPool_001, PlayerInsPool_002;
	private int prvPlayer001,prvPlayer002, nowPlayer001,nowPlayer002;
	private Vector3 PLAYER001STARTPOSITION = Vector3.zero;
	private Vector3 PLAYER002STARTPOSITION = new Vector3(-0.8f, -145f,-17.8f);
	
	List<GameObject> JumperInsList = new List<GameObject>();
	List<GameObject> SliderInsList = new List<GameObject>();

	void Start () {
		GameEvent.gameReset += GameReset;
		GameEvent.toTitle += ToTitle;
		GameEvent.setPlayer += SetPlayer;

		//Set PlayerInsPool
		PlayerInsPool_001 = new GameObject();
		PlayerInsPool_002 = new GameObject();
		PlayerInsPool_001.name = "PlayerInsPool_Jumper";
		PlayerInsPool_002.name = "PlayerInsPool_Slider";

		
		//Set Player
		for (int i = 0; i < JumperPlayerList.Length; i++) {
			
			GameObject ins = Instantiate(JumperPlayerList[i]);
			ins.transform.parent = PlayerInsPool_001.transform;
			JumperInsList.Add(ins);
			ins.SetActive(false);

			GameObject ins2 = Instantiate(SliderPlayerList[i]);
			ins2.transform.parent = PlayerInsPool_002.transform;
			SliderInsList.Add(ins2);
			ins2.SetActive(false);
		}
	}

	void OnDestroy() {
		GameEvent.gameReset -= GameReset;
		GameEvent.toTitle -= ToTitle;
		GameEvent.setPlayer -= SetPlayer;
	}

	/// <summary>
	/// Reactivates the selected pair where they already stand.
	/// </summary>
	public void GameReset() {
		JumperInsList[JumperGameDate.GetInstance().Player001].SetActive(true);
		SliderInsList[JumperGameDate.GetInstance().Player002].SetActive(true);
	}
	
	/// <summary>
	/// Unlike GameReset, this also moves the chosen pair back to their fixed start positions.
	/// </summary>
	public void SetPlayer() {
		
		JumperInsList[JumperGameDate.GetInstance().Player001].SetActive(true);
		JumperInsList[JumperGameDate.GetInstance().Player001].transform.position = PLAYER001STARTPOSITION;
		SliderInsList[JumperGameDate.GetInstance().Player002].SetActive(true);
		SliderInsList[JumperGameDate.GetInstance().Player002].transform.position = PLAYER002STARTPOSITION;
	}

	public void ToTitle() {
		JumperInsList[JumperGameDate.GetInstance().Player001].SetActive(false);
		SliderInsList[JumperGameDate.GetInstance().Player002].SetActive(false);
	}

}
