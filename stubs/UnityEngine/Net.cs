// Stand-in for the engine's WWW (a real HTTP POST of the form; the GAME_SERVER setting replaces the
// address's scheme, host and port) and its Android bridge classes, which only print the calls made.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>
    /// WWW blocks in its constructor until the POST answers or times out after ten seconds, so
    /// isDone is already true once it is built, unlike the engine's WWW, which finishes over later
    /// frames.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (!string.IsNullOrEmpty(server))
            {
                var uri = new Uri(url);
                url = server.TrimEnd('/') + uri.PathAndQuery;
            }
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result)
                {
                    text = reply.Content.ReadAsStringAsync().Result;
                    if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
            isDone = true;
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args)
        {
            Host.Write("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
        }
        public T GetStatic<T>(string fieldName)
        {
            Host.Write("AndroidJavaObject " + className + "." + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
