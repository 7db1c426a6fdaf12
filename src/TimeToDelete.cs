/*
 * Hides its object once the object has been active longer than deadTime, and resets the timer so
 * the countdown restarts when the object is re-enabled.
 */
using UnityEngine;

public class TimeToDelete : MonoBehaviour {
    //延时删除
    public float deadTime;
    private float nowTime;

    void Update()
    {
        nowTime += Time.deltaTime;

        if (nowTime > deadTime)
        {
            nowTime = 0f;
            this.gameObject.SetActive(false);
        }

    }
}
