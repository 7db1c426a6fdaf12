/*
 * Hides its own object closeTime seconds after each enable, and swaps which child of its
 * grandparent is the active scene.
 */
using UnityEngine;
using System.Collections;

public class ChangeSceneFXEvent : MonoBehaviour {
	public float closeTime = 0.3f;
	
	void OnEnable() {
		StartCoroutine(SetActiveFalse());
	}

	IEnumerator SetActiveFalse() {
		yield return new WaitForSeconds(closeTime);
		gameObject.SetActive(false);
	}

	public void changeScene() {
		// The grandparent's children are indexed by scene number from the shared game data, and
		// the previous scene is hidden first.
		transform.parent.parent.GetChild(JumperGameDate.GetInstance().prveSceneNumber).gameObject.SetActive(false);
		transform.parent.parent.GetChild(JumperGameDate.GetInstance().sceneNumber).gameObject.SetActive(true);
	}
}
