using System.Collections.Generic;
using UnityEngine;

namespace Com.Sollaza001.Pool.U3D
{
    /// <summary>
    /// Hands out idle objects or new ones made from the prefab under this pool; each frame every
    /// taken object whose checker says Restore goes back idle and inactive.
    /// </summary>
    public class U3DAutoRestoreObjectPool : MonoBehaviour
    {
        public GameObject prefab;

        private IObjectFactory<GameObject> factory;
        private readonly Stack<GameObject> idle = new Stack<GameObject>();
        private readonly List<TakenObject> taken = new List<TakenObject>();

        /// <summary>
        /// The factory is made on first use, so other components can take objects in their Start.
        /// </summary>
        public IAutoRestoreObject<GameObject> Take()
        {
            if (factory == null)
            {
                factory = new PrefabFactory(prefab, transform);
            }

            GameObject obj;
            if (idle.Count > 0)
            {
                obj = idle.Pop();
                factory.ActivateObject(obj);
            }
            else
            {
                obj = factory.CreateObject(true);
            }

            TakenObject t = new TakenObject(obj);
            taken.Add(t);
            return t;
        }

        void Update()
        {
            for (int i = taken.Count - 1; i >= 0; i--)
            {
                if (taken[i].checker != null && taken[i].checker.Restore)
                {
                    factory.UnActivateObject(taken[i].obj);
                    idle.Push(taken[i].obj);
                    taken.RemoveAt(i);
                }
            }
        }

        private class TakenObject : IAutoRestoreObject<GameObject>
        {
            public readonly GameObject obj;
            public IAutoRestoreChecker checker;

            public TakenObject(GameObject obj)
            {
                this.obj = obj;
            }

            public GameObject Get()
            {
                return obj;
            }

            public IAutoRestoreChecker Restore
            {
                set { checker = value; }
            }
        }
    }
}
