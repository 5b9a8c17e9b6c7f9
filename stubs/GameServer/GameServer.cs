// Stand-in for the content host and the game's web API: serves content/ by file name and answers check_login.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// A background loop answers requests one at a time, logging each; a POST is read as JSON, where
/// check_login with an empty gsn registers the memberId under the next number from 100001, and
/// other methods get the file named by the path's last segment or a 404.
/// </summary>
public sealed class GameServer : IDisposable
{
    readonly HttpListener listener_ = new HttpListener();
    readonly string content_;
    // Registered members: gsn to memberId.
    readonly Dictionary<string, string> members_ = new Dictionary<string, string>();

    public GameServer(int port, string content)
    {
        content_ = content;
        listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener_.Start();
        Task.Run(Serve);
    }

    // Each request, as "METHOD /path", in the order they came.
    public List<string> Requests { get; } = new List<string>();

    static void Main(string[] args)
    {
        string content = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "content");
        using (new GameServer(int.Parse(args[0]), content))
        {
            Console.WriteLine("Content host and web API on http://127.0.0.1:" + args[0] + "/, serving " + content);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    async Task Serve()
    {
        while (listener_.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener_.GetContextAsync();
            }
            catch (HttpListenerException)
            {
                return;
            }
            Answer(context.Request, context.Response);
        }
    }

    void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        Requests.Add(request.HttpMethod + " " + request.Url.AbsolutePath);
        Console.WriteLine(Requests[^1]);
        string file = Path.Combine(content_, Path.GetFileName(request.Url.AbsolutePath));
        string body = request.HttpMethod == "POST" ? Api(JsonDocument.Parse(new StreamReader(request.InputStream).ReadToEnd()).RootElement)
            : File.Exists(file) ? File.ReadAllText(file) : null;
        response.StatusCode = body == null ? 404 : 200;
        byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not Found");
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes);
        response.Close();
    }

    string Api(JsonElement packet)
    {
        if (packet.GetProperty("pg").GetString() != "check_login")
            return Fail("UNKNOWN_PG");
        string gsn = packet.GetProperty("gsn").GetString();
        if (gsn == string.Empty)
        {
            gsn = (members_.Count + 100001).ToString();
            members_[gsn] = packet.GetProperty("memberId").GetString();
        }
        if (!members_.ContainsKey(gsn))
            return Fail("NOT_MEMBER");
        return JsonSerializer.Serialize(new { result = "success", data = new { gsn, country = "KR" } });
    }

    static string Fail(string code) => JsonSerializer.Serialize(new { result = "fail", data = new { code } });

    public void Dispose() => listener_.Close();
}
