// Stand-in for the engine's WWW and WWWForm over real HTTP (synchronous, loopback only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>The request is made in the constructor, so the answer is in before the coroutine resumes.
    /// Only loopback hosts are reached; any other host answers "Cannot connect to destination host".</summary>
    public class WWW
    {
        /// <summary>
        /// Every request here fails after three seconds with "Request timeout"; the engine's WWW
        /// sets no time limit of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, ConnectTimeout = TimeSpan.FromSeconds(3) }) { Timeout = TimeSpan.FromSeconds(3) };

        public string url { get; }
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public bool isDone => true;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                error = "<url> malformed";
                return;
            }
            if (!uri.IsLoopback)
            {
                error = "Cannot connect to destination host";
                return;
            }
            var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
            try
            {
                using HttpResponseMessage response = client.Send(request);
                using var reader = new StreamReader(response.Content.ReadAsStream());
                text = reader.ReadToEnd();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                var socket = e.InnerException as SocketException;
                error = e is OperationCanceledException ? "Request timeout"
                    : socket?.SocketErrorCode == SocketError.HostNotFound ? "Cannot resolve destination host"
                    : socket != null ? "Cannot connect to destination host" : e.Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
