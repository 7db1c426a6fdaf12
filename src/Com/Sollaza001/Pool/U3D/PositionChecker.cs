/*
 * Tells an auto-restoring pool when a pooled object may be taken back. Restore is true once the
 * object's world z reaches the value given to Init. It is also true at any time after the static
 * cleanUp event fires, until gameReset clears that state. Handlers are bound in Awake and removed
 * in OnDestroy.
 */
using UnityEngine;

namespace Com.Sollaza001.Pool.U3D
{
    /// <summary>
    /// 基于远近判断物体是否在可视范围内，当z大于等于指定距离回收物体
    /// </summary>
    public class PositionChecker : MonoBehaviour, IAutoRestoreChecker
    {
        /// <summary>
        /// 与相机进行比较的值
        /// </summary>
        private float positionZ;

        //游戏是否结束
        private bool isGameOver;
        /// <summary>
        /// 初始化（与相机进行比较的值）
        /// </summary>
        public void Init(float positionZ)
        {
            // Call this before the checker is handed to a pool entry, because until then the
            // threshold is the float default of 0.
            this.positionZ = positionZ;
        }

        public void Awake()
        {
            //绑定事件
            GameEvent.cleanUp += CleanUp;
            GameEvent.gameReset += GameReset;

        }

        void OnDestroy()
        {
            GameEvent.cleanUp -= CleanUp;
            GameEvent.gameReset -= GameReset;
        }

        //物体是否回收鉴别
        public bool Restore
        {
            get
            {
                if (isGameOver)
                {
                    return true;
                }
                else
                {
                    return transform.position.z >= positionZ;
                }
            }
        }

        /// <summary>
        /// 游戏结束重制状态并初始化对象池中具备可回收功能的对象
        /// </summary>
        void CleanUp() {
            isGameOver = true;
        }

        void GameReset() {
            isGameOver = false;
        }
    }
}
