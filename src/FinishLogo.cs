/*
 * Turns on every object in ActiveObjectList and then deactivates itself when ActiveObject is
 * called.
 */
using UnityEngine;

public class FinishLogo : MonoBehaviour {
	public GameObject[] ActiveObjectList;

	void Start () {
	}
	
	void Update () {
	}

	public void ActiveObject() {
		for(int i = 0;i <ActiveObjectList.Length ;i++) {
			ActiveObjectList[i].SetActive(true);
		}
		gameObject.SetActive(false);
	}
}
