// Stand-in for Owin, Microsoft.Owin.Host.SystemWeb and Microsoft.AspNet.WebApi.Owin: runs the
// OwinStartup class once and then its middlewares (JWT bearer, CORS, Web API) on each System.Web request.
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Claims;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Jwt;
using Microsoft.Owin.Security.OAuth;

[assembly: PreApplicationStartMethod(typeof(Owin.OwinHttpModule), "Start")]

namespace Owin
{
    /// <summary>Collects middlewares; each takes the request and returns true when it has answered it.</summary>
    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware, params object[] args);
    }

    class AppBuilder : IAppBuilder
    {
        public readonly List<Func<HttpContext, bool>> Middlewares = new List<Func<HttpContext, bool>>();

        /// <summary>
        /// Only a Func&lt;HttpContext, bool&gt; is accepted, and args are ignored; Katana's Use
        /// also takes middleware types and OwinMiddleware with constructor arguments, and it hands
        /// each one a next step rather than stopping at the first that answers.
        /// </summary>
        public IAppBuilder Use(object middleware, params object[] args)
        {
            Middlewares.Add((Func<HttpContext, bool>)middleware);
            return this;
        }
    }

    /// <summary>Registered at application start; configures the pipeline once and runs it per request.</summary>
    public class OwinHttpModule : IHttpModule
    {
        static List<Func<HttpContext, bool>> pipeline;

        public static void Start() => Microsoft.Web.Infrastructure.DynamicModuleHelper.DynamicModuleUtility.RegisterModule(typeof(OwinHttpModule));

        public void Init(HttpApplication app)
        {
            lock (typeof(OwinHttpModule))
                if (pipeline == null)
                {
                    var startup = BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                        .SelectMany(a => a.GetCustomAttributes<OwinStartupAttribute>()).First().StartupType;
                    var builder = new AppBuilder();
                    startup.GetMethod("Configuration").Invoke(Activator.CreateInstance(startup), new object[] { builder });
                    pipeline = builder.Middlewares;
                }
            app.PostAuthenticateRequest += (s, e) =>
            {
                var context = ((HttpApplication)s).Context;
                if (pipeline.Any(m => m(context)))
                    context.ApplicationInstance.CompleteRequest();
            };
        }

        public void Dispose() { }
    }

    public static class JwtBearerAuthenticationExtensions
    {
        /// <summary>Validates a "Bearer" token and makes its identity the request's user; a bad token leaves the request anonymous.</summary>
        public static IAppBuilder UseJwtBearerAuthentication(this IAppBuilder app, JwtBearerAuthenticationOptions options)
        {
            var parameters = new TokenValidationParameters
            {
                ValidAudiences = options.AllowedAudiences,
                ValidIssuers = options.IssuerSecurityKeyProviders.Select(p => p.Issuer).ToList(),
                IssuerSigningKeys = options.IssuerSecurityKeyProviders.SelectMany(p => p.SecurityKeys).ToList()
            };
            return app.Use((Func<HttpContext, bool>)(context =>
            {
                var header = context.Request.Headers["Authorization"];
                if (header == null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                    return false;
                ClaimsPrincipal user;
                try { user = new JwtSecurityTokenHandler().ValidateToken(header.Substring(7).Trim(), parameters, out _); }
                catch (Exception) { return false; }
                var identity = (ClaimsIdentity)user.Identity;
                // The provider's verdict is not checked: the token's identity becomes the user
                // even if OnValidateIdentity rejects it, whereas Katana then leaves the request
                // unauthenticated.
                options.Provider?.OnValidateIdentity(new OAuthValidateIdentityContext(new AuthenticationTicket(identity))).Wait();
                context.User = Thread.CurrentPrincipal = user;
                return false;
            }));
        }
    }

    public static class CorsExtensions
    {
        /// <summary>Adds the CORS headers for any origin and answers preflight requests.</summary>
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            // The options are ignored: any origin is echoed back with credentials allowed, as
            // CorsOptions.AllowAll does in Katana, and no narrower policy given in the options is
            // applied.
            return app.Use((Func<HttpContext, bool>)(context =>
            {
                var request = context.Request;
                var response = context.Response;
                var origin = request.Headers["Origin"];
                if (origin == null)
                    return false;
                response.AppendHeader("Access-Control-Allow-Origin", origin);
                response.AppendHeader("Access-Control-Allow-Credentials", "true");
                var method = request.Headers["Access-Control-Request-Method"];
                if (request.HttpMethod != "OPTIONS" || method == null)
                    return false;
                response.AppendHeader("Access-Control-Allow-Methods", method);
                var headers = request.Headers["Access-Control-Request-Headers"];
                if (headers != null)
                    response.AppendHeader("Access-Control-Allow-Headers", headers);
                return true;
            }));
        }
    }

    public static class WebApiAppBuilderExtensions
    {
        /// <summary>Sends the requests that match the configuration's routes through an HttpServer built on first use.</summary>
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration config)
        {
            HttpMessageInvoker invoker = null;
            return app.Use((Func<HttpContext, bool>)(context =>
            {
                var source = context.Request;
                config.EnsureInitialized();
                var request = new HttpRequestMessage(new HttpMethod(source.HttpMethod), source.Url) { Content = new StreamContent(source.InputStream) };
                if (config.Routes.GetRouteData(request) == null)
                    return false;
                foreach (var name in source.Headers.AllKeys)
                    if (!request.Headers.TryAddWithoutValidation(name, source.Headers.GetValues(name)))
                        request.Content.Headers.TryAddWithoutValidation(name, source.Headers.GetValues(name));
                var policy = config.IncludeErrorDetailPolicy;
                request.SetRequestContext(new HttpRequestContext
                {
                    Configuration = config, Principal = context.User, IsLocal = source.IsLocal, VirtualPathRoot = source.ApplicationPath,
                    IncludeErrorDetail = policy == IncludeErrorDetailPolicy.Always || policy != IncludeErrorDetailPolicy.Never && source.IsLocal,
                    Url = new UrlHelper(request)
                });
                invoker = invoker ?? new HttpMessageInvoker(new HttpServer(config));
                var sync = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    var answer = invoker.SendAsync(request, CancellationToken.None).Result;
                    var response = context.Response;
                    response.StatusCode = (int)answer.StatusCode;
                    response.StatusDescription = answer.ReasonPhrase;
                    response.SuppressFormsAuthenticationRedirect = response.StatusCode == 401;
                    var headers = answer.Content == null ? answer.Headers : answer.Headers.Concat(answer.Content.Headers);
                    foreach (var h in headers.Where(h => h.Key != "Content-Length" && h.Key != "Transfer-Encoding"))
                        response.AppendHeader(h.Key, string.Join(", ", h.Value));
                    answer.Content?.CopyToAsync(response.OutputStream).Wait();
                }
                finally { SynchronizationContext.SetSynchronizationContext(sync); }
                return true;
            }));
        }
    }
}
