// Stand-in for the outside sign-in service (the token ISSUER): keeps login users and issues HS256 JWTs.
// Usage: mono SignInService.exe --config <Web.config> --admin <name> --password <pw> [--users <json file>]
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Text;
using System.Xml.Linq;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace SignInService
{
    /// <summary>A login user; also the shape of every request body.</summary>
    public class User
    {
        public string UserName, Password, Name, Identification;
        public List<string> Roles = new List<string>();
        public int Status = 1;
    }

    public static class Program
    {
        static List<User> users = new List<User>();
        static string file;

        public static void Main(string[] args)
        {
            var arg = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2) arg[args[i].TrimStart('-')] = args[i + 1];
            var settings = XDocument.Load(arg["config"]).Descendants("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            var credentials = new SigningCredentials(new SymmetricSecurityKey(Base64UrlEncoder.DecodeBytes(settings["SYMMETRIC_SECRET_KEY"])), SecurityAlgorithms.HmacSha256);
            arg.TryGetValue("users", out file);
            if (file != null && File.Exists(file)) users = JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(file));
            users.RemoveAll(u => string.Equals(u.UserName, arg["admin"], StringComparison.OrdinalIgnoreCase));
            users.Insert(0, new User { UserName = arg["admin"], Password = arg["password"], Name = arg["admin"], Roles = { "Administrador" } });
            Save();

            var url = settings["SIGNIN_URL"].TrimEnd('/') + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("Sign-in service at " + url);
            var root = new Uri(url).AbsolutePath;
            while (true)
            {
                var c = listener.GetContext();
                int status = 200;
                string answer = "{}";
                try
                {
                    var path = c.Request.Url.AbsolutePath.Substring(root.Length).TrimEnd('/');
                    var body = JsonConvert.DeserializeObject<User>(new StreamReader(c.Request.InputStream).ReadToEnd()) ?? new User();
                    var method = c.Request.HttpMethod;
                    var user = users.FirstOrDefault(u => string.Equals(u.UserName, method == "DELETE" || method == "GET" ? Uri.UnescapeDataString(path.Substring(path.IndexOf('/') + 1)) : body.UserName, StringComparison.OrdinalIgnoreCase));
                    if (method == "POST" && path == "token")
                    {
                        if (user == null || user.Password != body.Password || user.Status != 1) { status = 400; answer = "{\"error\":\"invalid_grant\"}"; }
                        else
                        {
                            var claims = user.Roles.Select(r => new Claim("role", r)).Prepend(new Claim("unique_name", user.UserName));
                            var token = new JwtSecurityToken(settings["ISSUER"], settings["AUDIENCE"], claims, DateTime.UtcNow, DateTime.UtcNow.AddHours(12), credentials);
                            answer = JsonConvert.SerializeObject(new { access_token = new JwtSecurityTokenHandler().WriteToken(token), token_type = "bearer" });
                        }
                    }
                    else if (method == "POST" && path == "users")
                    {
                        if (user != null || string.IsNullOrEmpty(body.UserName)) status = 400;
                        else { body.Status = 1; users.Add(body); }
                    }
                    else if (method == "PUT" && path == "users")
                    {
                        if (user == null) status = 404;
                        else { user.Name = body.Name; user.Identification = body.Identification; user.Status = body.Status; }
                    }
                    else if (method == "DELETE" && path.StartsWith("users/"))
                    {
                        if (user == null) status = 404;
                        else users.Remove(user);
                    }
                    else if (method == "GET" && path.StartsWith("users/"))
                    {
                        if (user == null) status = 404;
                        else answer = JsonConvert.SerializeObject(new { user.UserName, user.Name, user.Identification, user.Roles, user.Status });
                    }
                    else status = 404;
                    if (status == 200 && path != "token") Save();
                }
                catch (Exception e) { status = 400; answer = JsonConvert.SerializeObject(new { error = e.Message }); }
                c.Response.StatusCode = status;
                c.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(answer);
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        }

        static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(users, Formatting.Indented));
        }
    }
}
