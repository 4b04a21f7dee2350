/*
 * Launches the sign-in service and the web host under mono from the solution root, then polls the
 * site until it answers. It gives tests thin HTTP helpers: Send builds one request with an
 * optional bearer token and JSON body, and Call wraps it, failing the test on an error status and
 * parsing the answer. Login and CreateLogin talk to the sign-in service at the SIGNIN_URL that
 * src/Web.config holds. xUnit makes a single Host for the "host" collection and disposes it at the
 * end, which kills both processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>
    /// Starts the program as its README start does: the sign-in stand-in and the web host over the
    /// database that test.sh created; the tests talk to it over HTTP.
    /// </summary>
    public sealed class Host : IDisposable
    {
        /// <summary>
        /// These are passed to the sign-in service at start, so an administrator login exists from
        /// the first request.
        /// </summary>
        public const string Admin = "admin", AdminPassword = "admin-test-pw";
        public static readonly string Root = FindRoot();
        /// <summary>
        /// Url ends in "/" because Send appends paths without one; SignIn is joined the same way
        /// with "token" and "users".
        /// </summary>
        public static readonly string Port = Environment.GetEnvironmentVariable("FENSATOR_TEST_PORT") ?? "18080", Url = $"http://127.0.0.1:{Port}/", SignIn = Setting("SIGNIN_URL");
        readonly Process _signIn, _web;

        public Host()
        {
            _signIn = Start("stubs/SignIn/bin/Debug/net48/SignInService.exe", $"--config src/Web.config --admin {Admin} --password {AdminPassword}");
            _web = Start("stubs/Host/bin/Debug/net48/FensatorHost.exe", $"\"{Path.Combine(Root, "src")}\" {Port}");
            // The loop tries 240 times with 500 ms between tries, about two minutes; connection
            // errors while the host is still starting are swallowed.
            for (var i = 0; i < 240; i++)
            {
                try { if (Send(HttpMethod.Get, "", null, null).StatusCode == HttpStatusCode.OK) return; }
                catch (Exception) { }
                Thread.Sleep(500);
            }
            throw new Exception("the web host did not start");
        }

        static string FindRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Fensator.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        static Process Start(string exe, string args)
        {
            // The working directory is Root, so the relative paths in the arguments, such as
            // src/Web.config, resolve from the solution root.
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(Root, exe)}\" {args}") { WorkingDirectory = Root, UseShellExecute = false };
            info.EnvironmentVariables["MONO_MANAGED_WATCHER"] = "disabled";
            return Process.Start(info);
        }

        public string Login(string user, string password)
        {
            using (var client = new HttpClient())
            {
                var answer = client.PostAsync(SignIn + "token", Json(new { userName = user, password })).Result;
                // Gives null on any error status, so callers can test a refused sign-in.
                return answer.IsSuccessStatusCode ? (string)JObject.Parse(answer.Content.ReadAsStringAsync().Result)["access_token"] : null;
            }
        }

        public static string Setting(string key) =>
            System.Xml.Linq.XDocument.Load(Path.Combine(Root, "src/Web.config")).Descendants("add").First(x => (string)x.Attribute("key") == key).Attribute("value").Value;

        /// <summary>Creates a login user at the sign-in stand-in, with password "senha".</summary>
        public void CreateLogin(string user, params string[] roles)
        {
            using (var client = new HttpClient())
                client.PostAsync(SignIn + "users", Json(new { UserName = user, Password = "senha", Name = user, Identification = user + "@teste.br", Roles = roles })).Wait();
        }

        static StringContent Json(object body) => new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

        public HttpResponseMessage Send(HttpMethod method, string path, string token, object body)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(method, Url + path);
                if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                if (body != null) request.Content = Json(body);
                var response = client.SendAsync(request).Result;
                // The body is buffered before the client is disposed, so callers can still read it
                // afterwards.
                response.Content.LoadIntoBufferAsync().Wait();
                return response;
            }
        }

        /// <summary>Sends and returns the JSON answer, failing the test on an error status.</summary>
        public JToken Call(HttpMethod method, string path, string token, object body = null)
        {
            var response = Send(method, path, token, body);
            var text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, $"{method} {path}: {(int)response.StatusCode} {text}");
            // An empty body gives a C# null, while a literal JSON null gives a token of type Null;
            // callers check for both.
            return text.Length == 0 ? null : JToken.Parse(text);
        }

        public void Dispose()
        {
            // Each process is killed in its own try, so a failure on one, such as a process that
            // already exited, does not stop the other.
            foreach (var p in new[] { _web, _signIn }) { try { p.Kill(); p.WaitForExit(5000); } catch (Exception) { } }
        }
    }

    /// <summary>
    /// Classes marked with this collection share one Host and are not run in parallel with each
    /// other.
    /// </summary>
    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host> { }
}
