/*
 * Builds and toggles the GameObjects that an object pool hands out. Each new instance is a clone
 * of one prefab, placed at the origin of a shared parent. The pool uses the other methods to show,
 * hide or destroy instances.
 */
using UnityEngine;

namespace Com.Sollaza001.Pool.U3D
{
    /// <summary>
    /// 使用预设工厂方式创建对象
    /// </summary>
    public class PrefabFactory : IObjectFactory<GameObject>
    {
        /// <summary>
        /// 匹访
        /// </summary>
        private GameObject prefab;

        /// <summary>
        /// 父容器
        /// </summary>
        private Transform parent;

        /// <param name="prefab">匹访</param>
        /// <param name="parent">父容器</param>
        public PrefabFactory(GameObject prefab, Transform parent)
        {
            this.prefab = prefab;
            this.parent = parent;
        }

        public GameObject CreateObject(bool doActive)
        {
            GameObject _result = GameObject.Instantiate(prefab);
            // Setting transform.parent keeps the clone's world position, so the local position is
            // zeroed next to put the clone at the parent's origin.
            _result.transform.parent = this.parent;
            _result.transform.localPosition = Vector3.zero;

            if (doActive)
            {
                ActivateObject(_result);
            }
            else
            {
                _result.SetActive(false);
            }

            return _result;
        }

        public void DestroyObject(GameObject t)
        {
            GameObject.Destroy(t);
        }

        public void ActivateObject(GameObject t)
        {
            t.SetActive(true);
        }

        public void UnActivateObject(GameObject t)
        {
            t.SetActive(false);
        }
    }
}
