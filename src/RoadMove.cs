using UnityEngine;

/// <summary>
/// Moves a road segment along z by roadMoveSpeed each frame: direction 1 on the jumper's road and
/// sea, -1 on the slider's route.
/// </summary>
public class RoadMove : MonoBehaviour {
	public float direction = 1f;

	void Update() {
		transform.position += new Vector3(0f, 0f, direction * JumperGameDate.GetInstance().roadMoveSpeed);
	}
}
