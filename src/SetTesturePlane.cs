using UnityEngine;

public class SetTesturePlane : MonoBehaviour {
    //影子材质
    private Material m;
    //阴影图
    public Texture2D[] shadowTexture;
    //目标物体
    public GameObject shadowPlane;

    // Use this for initialization
    void Start() {
        // Renderer.material gives this renderer its own material copy, so texture changes affect
        // only this plane.
        m = shadowPlane.GetComponent<Renderer>().material;
    }

    //设置阴影
    public void setTexture(int i) {
        // i must be a valid index into shadowTexture.
        m.mainTexture = shadowTexture[i];
    }
}
