/*
 * Each time the object is enabled, one child is picked at random and shown, and the same child is
 * hidden again on disable. The object needs at least one child.
 */
using UnityEngine;

/// <summary>
/// 荒岛风格
/// </summary>
public class RandomStyle : MonoBehaviour {
    //子物体数量
    private int childCount;
    //选中的子物体
    private int enableChild;
	// Use this for initialization
	void OnEnable () {
        childCount = transform.childCount;
        enableChild = UnityEngine.Random.Range(0, childCount);
        this.transform.GetChild(enableChild).gameObject.SetActive(true);
	}

    void OnDisable() {
        this.transform.GetChild(enableChild).gameObject.SetActive(false);
    }
}
