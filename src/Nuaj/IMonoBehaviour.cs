using UnityEngine;

namespace Nuaj
{
    /// <summary>
    /// The interface defines standard MonoBehaviour methods. This interface allows
    /// methods to be called on behaviours that implement it.
    /// </summary>
    public interface IMonoBehaviour
    {
        /// <summary>
        /// Interface members are public, so implementers must declare these Unity messages public.
        /// </summary>
        void OnDestroy();

        void Awake();

        void Start();

        void OnEnable();

        void OnDisable();

        void Update();
    }
}
