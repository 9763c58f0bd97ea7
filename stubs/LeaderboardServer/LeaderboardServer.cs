// Stand-in for the game's leaderboard web server (not the real one): keeps scores in memory and answers /addscore, /display and /rank.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

/// <summary>
/// Serves the leaderboard on http://127.0.0.1:port/ with scores kept in memory.
/// </summary>
public class LeaderboardServer : IDisposable
{
    public const string DefaultSecretKey = "YOUR_SECRET_KEY";

    private readonly string secretKey;
    private readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();
    private HttpListener listener;
    private Thread thread;

    public LeaderboardServer(string secretKey = DefaultSecretKey)
    {
        this.secretKey = secretKey;
    }

    public string Url { get; private set; }

    public void Start(int port)
    {
        Url = "http://127.0.0.1:" + port + "/";
        listener = new HttpListener();
        listener.Prefixes.Add(Url);
        listener.Start();
        thread = new Thread(Serve) { IsBackground = true };
        thread.Start();
    }

    public void Stop()
    {
        if (listener == null)
        {
            return;
        }

        listener.Close();
        thread.Join();
        listener = null;
    }

    public void Dispose()
    {
        Stop();
    }

    public static string Md5Sum(string s)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                int status = 200;
                string body = Answer(context.Request, ref status);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                context.Response.Abort();
            }
        }
    }

    private string Answer(HttpListenerRequest request, ref int status)
    {
        var query = HttpUtility.ParseQueryString(request.Url.Query);
        string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
        bool hasScore = int.TryParse(query["score"], NumberStyles.Integer, CultureInfo.InvariantCulture, out int score);

        lock (scores)
        {
            switch (path)
            {
                case "/addscore":
                    string name = query["name"];
                    if (string.IsNullOrEmpty(name) || !hasScore)
                    {
                        return "ERROR: bad request";
                    }
                    if (query["hash"] != Md5Sum(name + score.ToString(CultureInfo.InvariantCulture) + secretKey))
                    {
                        return "ERROR: bad hash";
                    }
                    scores.Add(new KeyValuePair<string, int>(name, score));
                    return "OK";
                case "/display":
                    return string.Join("\n", scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + " " + s.Value));
                case "/rank":
                    return hasScore ? scores.Count(s => s.Value > score).ToString(CultureInfo.InvariantCulture) : "ERROR: bad request";
                default:
                    status = 404;
                    return "ERROR: not found";
            }
        }
    }
}
