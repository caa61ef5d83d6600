// Stand-in for the HYKB activation key server: it listens on 127.0.0.1 at the port it is given
// and answers the key request as a licence server does here, always refusing. A token that does
// not match the one the form's ts and key make gives code 102 (token error); any other request
// gives code 115 (the key does not exist).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

public static class KeyServer
{
    public static int Main(string[] args)
    {
        int port;
        if (args.Length != 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("Usage: KeyServer PORT");
            return 2;
        }
        Start(port);
        Console.WriteLine("Key server on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>
    /// Starts answering requests on a background thread.
    /// </summary>
    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Thread thread = new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(Answer(HttpUtility.ParseQueryString(body)));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    static string Answer(NameValueCollection form)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes("#kb2" + form["ts"] + "|" + form["key"] + "$"));
        if (form["token"] != Convert.ToHexString(hash).ToLowerInvariant())
        {
            return "{\"code\":\"102\",\"msg\":\"token error\"}";
        }
        return "{\"code\":\"115\",\"msg\":\"key does not exist\"}";
    }
}
