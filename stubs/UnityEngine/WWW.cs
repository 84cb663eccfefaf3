// Plain stand-in for Unity's WWW: the HTTP call is made, and waited for, when it is constructed.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Reply body
        /// </summary>
        public string text { get; private set; }

        /// <summary>
        /// Null for a 2xx reply, else the status or the transport failure's message
        /// </summary>
        public string error { get; private set; }

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null)
            {
                request.Content = form.content;
                foreach (var header in form.headers)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            try
            {
                using (var response = client.Send(request))
                {
                    text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int) response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                text = "";
                error = e.Message;
            }
        }
    }
}
