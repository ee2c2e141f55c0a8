// Stand-in for Nedarim Plus, the outside billing and sign-in service that the kiosk asks at
// NedarimPlusUrl (its setting). It plays the service on this machine over plain HTTP and answers
// the requests the kiosk sends (ActionType=MosadLogin, KavL, RechargeKav). It answers unpaid: it
// knows no institution and no user, so an institution is unknown ("n") and a user is invalid
// ("n"); only a test's own call (AddMosad, AddUser) sets another answer.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace NedarimPlusStandIn
{
    public class NedarimPlusServer
    {
        class User { public string Password; public string FirstName; public int Credit; }

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> mosads = new Dictionary<string, string>();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();

        public static void Main(string[] args)
        {
            new NedarimPlusServer(args.Length > 0 ? args[0] : "http://127.0.0.1:443/");
            Console.WriteLine("Nedarim Plus stand-in listening");
            Thread.Sleep(Timeout.Infinite);
        }

        public NedarimPlusServer(string url)
        {
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        public void AddMosad(string mosadCode, string name)
        {
            lock (this) mosads[mosadCode] = name;
        }

        /// <summary>Credit in the service's unit (200 to the kiosk's unit).</summary>
        public void AddUser(string mosadCode, string user, string password, string firstName, int credit)
        {
            lock (this) users[mosadCode + "/" + user] = new User { Password = password, FirstName = firstName, Credit = credit };
        }

        public int GetCredit(string mosadCode, string user)
        {
            lock (this) return users[mosadCode + "/" + user].Credit;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.RawUrl));
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        // The kiosk puts its arguments after the base path as "&Name=value&...".
        string Answer(string rawUrl)
        {
            Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in rawUrl.Split('&', '?'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    args[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            string value;
            lock (this)
            {
                switch (args.TryGetValue("ActionType", out value) ? value : "")
                {
                    case "MosadLogin":
                        return mosads.TryGetValue(Arg(args, "Mosad"), out value) ? value : "n";
                    case "KavL":
                        User user = FindUser(args);
                        return user == null ? "n" : "{\"UserFirstName\":\"" + user.FirstName + "\",\"Credit\":\"" + user.Credit + "\"}";
                    case "RechargeKav":
                        User charged = FindUser(args);
                        int amount;
                        if (charged == null || !int.TryParse(Arg(args, "Amount"), out amount))
                            return "n";
                        charged.Credit -= amount;
                        return charged.Credit.ToString();
                    default:
                        return "n";
                }
            }
        }

        User FindUser(Dictionary<string, string> args)
        {
            User user;
            if (users.TryGetValue(Arg(args, "mosad") + "/" + Arg(args, "user"), out user) && user.Password == Arg(args, "Password"))
                return user;
            return null;
        }

        static string Arg(Dictionary<string, string> args, string name)
        {
            string value;
            return args.TryGetValue(name, out value) ? value : "";
        }
    }
}
