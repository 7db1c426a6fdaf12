using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the character to unlock; each entry of playerUnlockWeight wins in proportion to its Weight.
/// </summary>
public class UnlockPlayer : MonoBehaviour {

	public int UnlockPlayerFinishCondition() {
		List<JumperGameDate.PlayerUnlockWeight> weights = JumperGameDate.GetInstance().playerUnlockWeight;
		int total = 0;
		for(int i = 0; i < weights.Count; i++) {
			total += weights[i].Weight;
		}

		int draw = UnityEngine.Random.Range(0, total);
		for(int i = 0; i < weights.Count; i++) {
			if(draw < weights[i].Weight) {
				return weights[i].playerNumber;
			}
			draw -= weights[i].Weight;
		}
		return 0;
	}
}
