// Stand-in for the game's switch server: answers every POST on 127.0.0.1:PORT with the switches in
// switches.json, sent as a JSON string that holds that JSON (the form AdsManagerInfo reads).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

public static class SwitchServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8421;
        Start(port);
        Console.WriteLine("switch server on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        string switches = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "switches.json"));
        byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(switches, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                if (context.Request.HttpMethod == "POST")
                {
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    context.Response.StatusCode = 405;
                }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}
