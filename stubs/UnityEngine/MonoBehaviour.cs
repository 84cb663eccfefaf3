// Plain stand-in for Unity's MonoBehaviour: coroutines run to their end at once.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }
}
