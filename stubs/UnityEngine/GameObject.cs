// Plain stand-in for Unity's GameObject: does the host's part of making a component.
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Creates the component and calls its Awake, as the engine does
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T();
            var awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }
    }
}
