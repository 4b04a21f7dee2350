using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using FrameworkWebApi.Models;
using Newtonsoft.Json;

namespace FrameworkWebApi.Controllers
{
    /// <summary>
    /// Keeps the login users of the sign-in service (appSetting SIGNIN_URL) in step with the people records.
    /// Called in-process only; an error answer is rethrown as that answer.
    /// </summary>
    public class AccountController : ApiController
    {
        static readonly HttpClient Client = new HttpClient();

        [NonAction]
        public void Post(UserBaseModel model)
        {
            Send(HttpMethod.Post, "users", model);
        }

        [NonAction]
        public void Put(UserPutModel model)
        {
            Send(HttpMethod.Put, "users", model);
        }

        [NonAction]
        public void Delete(string userName)
        {
            Send(HttpMethod.Delete, "users/" + Uri.EscapeDataString(userName), null);
        }

        static void Send(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, new Uri(new Uri(ConfigurationManager.AppSettings["SIGNIN_URL"]), path));
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var response = Client.SendAsync(request).Result;
            if (!response.IsSuccessStatusCode) throw new HttpResponseException(response);
        }
    }
}
