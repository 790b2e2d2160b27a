// Stand-in for the game's account server: accounts and coins kept in memory and, when given one, in a JSON file (read at
// the start, written after each change), served over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Stubs
{
    public class GameServer
    {
        class Account
        {
            public int id;
            public string firstname, lastname, username, email, passwordHash, facebookId;
            public long coins;
        }

        readonly int port;
        readonly HttpListener listener = new HttpListener();
        readonly List<Account> accounts = new List<Account>();
        readonly object gate = new object();
        readonly string file;
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        Thread thread;

        /// <summary>The accounts kept in file (null: in memory only).</summary>
        public GameServer(int port, string file = null)
        {
            this.port = port;
            this.file = file;
            listener.Prefixes.Add(Url);
            if (file != null && File.Exists(file)) accounts.AddRange(JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(file), options));
        }

        public string Url => "http://127.0.0.1:" + port + "/";

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread?.Join(2000);
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            int status = 200;
            string body;
            try
            {
                string path = ctx.Request.Url.AbsolutePath.Trim('/');
                Dictionary<string, string> form = null;
                if (ctx.Request.HttpMethod == "POST")
                    using (var r = new StreamReader(ctx.Request.InputStream, ctx.Request.ContentEncoding))
                        form = r.ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries).Select(kv => kv.Split('=', 2))
                            .GroupBy(kv => WebUtility.UrlDecode(kv[0])).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.Last().ElementAtOrDefault(1) ?? ""));
                string[] routes = { "register/users", "login/users", "login/facebook", "login/forgot_password", "coins/add", "coins/deduct" };
                if (form == null && ctx.Request.HttpMethod == "GET" && (path == "" || routes.Contains(path))) body = "OK";
                else if (form != null && routes.Contains(path)) lock (gate) body = JsonSerializer.Serialize(Answer(path, form));
                else { status = 404; body = "Not Found"; }
            }
            catch (Exception e) { status = 500; body = e.Message; }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static Dictionary<string, object> Refuse(string message) => new Dictionary<string, object> { ["ResultCode"] = "0", ["Message"] = message };

        static Dictionary<string, object> Ok(string message, Account a) => new Dictionary<string, object>
            { ["ResultCode"] = "1", ["Message"] = message, ["user_id"] = a.id, ["username"] = a.username, ["coins"] = a.coins };

        void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(accounts, options));
        }

        static string Hash(string password) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));

        Account ByName(string name) => accounts.FirstOrDefault(a => string.Equals(a.username, name, StringComparison.OrdinalIgnoreCase));
        Account ByEmail(string email) => accounts.FirstOrDefault(a => !string.IsNullOrEmpty(email) && string.Equals(a.email, email, StringComparison.OrdinalIgnoreCase));

        Dictionary<string, object> Answer(string path, Dictionary<string, string> f)
        {
            string V(string k) => f.TryGetValue(k, out string v) ? v.Trim() : "";
            string[] needed = path switch
            {
                "register/users" => new[] { "firstname", "lastname", "username", "email", "password" },
                "login/users" => new[] { "username", "password" },
                "login/facebook" => new[] { "facebook_id", "username" },
                "login/forgot_password" => new[] { "email" },
                _ => new[] { "user_id", "coins" },
            };
            string missing = needed.FirstOrDefault(k => V(k) == "");
            if (missing != null) return Refuse("Missing " + missing);
            long coins = 0;
            if (V("coins") != "" && (!long.TryParse(V("coins"), out coins) || coins < 0)) return Refuse("Coins must be a whole number, not negative");
            Account a;
            switch (path)
            {
                case "register/users":
                    if (ByName(V("username")) != null) return Refuse("Username already taken");
                    if (ByEmail(V("email")) != null) return Refuse("Email already registered");
                    a = new Account { id = accounts.Count + 1, firstname = V("firstname"), lastname = V("lastname"), username = V("username"), email = V("email"), passwordHash = Hash(f["password"]), coins = coins };
                    accounts.Add(a);
                    Save();
                    return Ok("Registered successfully", a);
                case "login/users":
                    a = ByName(V("username")) ?? ByEmail(V("username"));
                    if (a == null) return Refuse("Unknown username");
                    if (a.passwordHash == null) return Refuse("This account signs in with Facebook");
                    if (a.passwordHash != Hash(f["password"])) return Refuse("Wrong password");
                    return Ok("Logged in", a);
                case "login/facebook":
                    a = accounts.FirstOrDefault(x => x.facebookId == V("facebook_id"));
                    if (a != null) return Ok("Logged in", a);
                    a = ByEmail(V("email"));
                    if (a != null && a.facebookId == null)
                    {
                        a.facebookId = V("facebook_id");
                        Save();
                        return Ok("Facebook linked", a);
                    }
                    string name = V("username");
                    for (int n = 2; ByName(name) != null; n++) name = V("username") + " " + n;
                    a = new Account { id = accounts.Count + 1, firstname = V("firstname"), lastname = V("lastname"), username = name, email = a == null ? V("email") : "", facebookId = V("facebook_id"), coins = coins };
                    accounts.Add(a);
                    Save();
                    return Ok("Registered with Facebook", a);
                case "login/forgot_password":
                    // Only answers that a reset mail was sent when some account has this email;
                    // this stub sends no mail.
                    return ByEmail(V("email")) != null
                        ? new Dictionary<string, object> { ["ResultCode"] = "1", ["Message"] = "Password reset mail sent to " + V("email") }
                        : Refuse("No account uses this email");
                default:
                    a = int.TryParse(V("user_id"), out int id) ? accounts.FirstOrDefault(x => x.id == id) : null;
                    if (a == null) return Refuse("Unknown user");
                    if (path == "coins/add") a.coins += coins;
                    else if (a.coins < coins) return Refuse("Not enough coins");
                    else a.coins -= coins;
                    Save();
                    return Ok(path == "coins/add" ? "Coins added" : "Coins deducted", a);
            }
        }
    }
}
