/*
 * Swaps the texture on the projector's material. setTexture takes an index into shadowTexture and
 * only works after Start has read the material.
 */
using UnityEngine;

public class SetShadow : MonoBehaviour {
    //影子材质
    private Material m;
    //阴影图
    public Texture2D[] shadowTexture;
    //目标物体
    public GameObject targetShadow;

    // Use this for initialization
    void Start () {
        m = targetShadow.GetComponent<Projector>().material;
    }

    public void setTexture(int i) {
        m.mainTexture = shadowTexture[i];
    }
}
