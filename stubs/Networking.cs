// Stand-in for UnityWebRequest and WWWForm: a real HTTP POST of the form through HttpClient,
// finished before the coroutine resumes. UNITY_WEB_REQUEST_BASE, when set, replaces the scheme
// and host of every request, e.g. to reach the key server stand-in on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest
    {
        /// <summary>
        /// Every request gives up after 10 seconds here, and the timeout's exception message
        /// becomes error. UnityWebRequest's own timeout is 0 by default, which means no limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        WWWForm form;

        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            string baseAddress = Environment.GetEnvironmentVariable("UNITY_WEB_REQUEST_BASE");
            if (!string.IsNullOrEmpty(baseAddress))
            {
                uri = baseAddress.TrimEnd('/') + new Uri(uri).PathAndQuery;
            }
            return new UnityWebRequest { url = uri, form = form };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            ConsoleHost.Print("POST " + url);
            try
            {
                using (HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult())
                {
                    responseCode = (long)response.StatusCode;
                    downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + responseCode;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { done = true };
        }
    }
}
