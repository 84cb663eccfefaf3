// Plain stand-in for Unity's JsonUtility, handing on to Json.NET.
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
