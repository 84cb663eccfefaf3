// Plain stand-in for Unity's WWWForm: fields and files of a multipart/form-data POST.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

        /// <summary>
        /// Headers sent with the POST
        /// </summary>
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            content.Add(new StringContent(value), fieldName);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            var file = new ByteArrayContent(contents);
            file.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
            content.Add(file, fieldName, fileName);
        }
    }
}
