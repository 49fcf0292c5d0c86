// Stand-in for BestHTTP: an HTTPRequest is sent through .NET's HttpClient, and its callback runs on
// the main thread in a later frame, with a null response when the request failed.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Post = 2,
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public string DataAsText { get; internal set; }
    }

    public class HTTPRequest
    {
        static readonly System.Net.Http.HttpClient s_Client = new System.Net.Http.HttpClient();
        static readonly ConcurrentQueue<Action> s_Finished = new ConcurrentQueue<Action>();
        static int s_Generation;

        readonly HttpRequestMessage m_Message;
        readonly OnRequestFinishedDelegate m_Callback;
        string m_ContentType = "application/octet-stream";

        public byte[] RawData { get; set; }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            // The method argument is ignored and every request goes out as POST, unlike BestHTTP,
            // which sends the method it is given.
            m_Message = new HttpRequestMessage(HttpMethod.Post, uri);
            m_Callback = callback;
        }

        public void AddHeader(string name, string value)
        {
            if (string.Equals(name, "Content-type", StringComparison.OrdinalIgnoreCase)) m_ContentType = value;
            else m_Message.Headers.TryAddWithoutValidation(name, value);
        }

        public void SetHeader(string name, string value)
        {
            m_Message.Headers.Remove(name);
            AddHeader(name, value);
        }

        public void Send()
        {
            var content = new ByteArrayContent(RawData ?? Array.Empty<byte>());
            content.Headers.TryAddWithoutValidation("Content-Type", m_ContentType);
            m_Message.Content = content;
            int generation = s_Generation;
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                string failed = null;
                try
                {
                    using HttpResponseMessage r = await s_Client.SendAsync(m_Message);
                    response = new HTTPResponse { StatusCode = (int)r.StatusCode, DataAsText = await r.Content.ReadAsStringAsync() };
                }
                catch (Exception e)
                {
                    failed = "[http] " + m_Message.RequestUri + " failed: " + e.Message;
                }
                if (generation == s_Generation)
                    s_Finished.Enqueue(() =>
                    {
                        if (failed != null) UnityEngine.Host.Write(failed);
                        m_Callback?.Invoke(this, response);
                    });
            });
        }

        internal static void Dispatch()
        {
            while (s_Finished.TryDequeue(out Action done))
            {
                try { done(); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
            }
        }

        internal static void Clear()
        {
            s_Generation++;
            while (s_Finished.TryDequeue(out _)) { }
        }
    }
}
