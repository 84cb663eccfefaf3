/*
 * Fetches a page with a blocking HttpWebRequest and keeps a fixed 80-character slice of its body,
 * then logs whether the network seems reachable from that text. Any exception during the request
 * yields an empty string, which Check reads as no connection.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;

public class InternetChecker
{
    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        var req = (HttpWebRequest) WebRequest.Create(resource);
        try
        {
            using (var resp = (HttpWebResponse) req.GetResponse())
            {
                // Codes 200 through 298 count as success; any other code leaves html empty.
                bool isSuccess = ((int) resp.StatusCode < 299) && ((int) resp.StatusCode >= 200);
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        // One Read call fills up to 80 chars, and all 80 array slots are then
                        // appended to html.
                        char[] cs = new char[80];
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return "";
        }

        return html;
    }


    public void Check()
    {
        string html = GetHtmlFromUri("http://google.com");
        // A non-empty page without the marker logs nothing, neither connected nor disconnected.
        if (html == "")
        {
            Debug.Log("No internet connection");
        }
        else if (html.Contains("schema.org/WebPage"))
        {
            Debug.Log("Internet connection available");
        }
    }
}
