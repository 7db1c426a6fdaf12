/*
 * On start, spawns one copy of each player prefab, the first at the world origin and the second at
 * a fixed offset.
 */
using UnityEngine;

public class SetPlayerStart : MonoBehaviour {
    public GameObject Player001;
    public GameObject Player002;

	// Use this for initialization
	void Start () {
       GameObject player001 = Instantiate(Player001);
       GameObject player002 = Instantiate(Player002);
        player001.transform.position = Vector3.zero;
        player002.transform.position = new Vector3(-0.8f, -145f, -17.8f);
	}
}
