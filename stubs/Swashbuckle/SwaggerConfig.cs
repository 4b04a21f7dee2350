// Stand-in for Swashbuckle.Core 5.x: EnableSwagger/EnableSwaggerUi and the config members the app calls.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json.Linq;
using Swashbuckle.Swagger;
using Swashbuckle.Swagger.Annotations;

namespace Swashbuckle.Application
{
    public static class HttpConfigurationExtensions
    {
        /// <summary>Serves the Swagger 2.0 docs at swagger/docs/{apiVersion}.</summary>
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration config, Action<SwaggerDocsConfig> configure)
        {
            var docs = new SwaggerDocsConfig();
            configure?.Invoke(docs);
            config.Routes.MapHttpRoute("swagger_docs", "swagger/docs/{apiVersion}", null, null, new FuncHandler(r =>
                (string)r.GetRouteData().Values["apiVersion"] != docs.Version ? new HttpResponseMessage(HttpStatusCode.NotFound)
                : new HttpResponseMessage { Content = new StringContent(docs.Generate(config, r).ToString(), Encoding.UTF8, "application/json") }));
            return new SwaggerEnabledConfiguration(config, docs);
        }
    }

    public class SwaggerEnabledConfiguration
    {
        readonly HttpConfiguration _config;
        readonly SwaggerDocsConfig _docs;

        internal SwaggerEnabledConfiguration(HttpConfiguration config, SwaggerDocsConfig docs) { _config = config; _docs = docs; }

        /// <summary>Serves the UI page at swagger/ui/index (swagger redirects there) and the injected stylesheets at swagger/ui/ext/{name}.</summary>
        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure)
        {
            var ui = new SwaggerUiConfig();
            configure?.Invoke(ui);
            _config.Routes.MapHttpRoute("swagger_ui", "swagger/ui/{*assetPath}", null, null, new FuncHandler(r => ui.Serve(_config, _docs, r)));
            _config.Routes.MapHttpRoute("swagger_ui_shortcut", "swagger", null, null, new FuncHandler(r =>
            {
                var m = new HttpResponseMessage(HttpStatusCode.Redirect);
                m.Headers.Location = new Uri(_docs.RootUrlResolver(r) + "/swagger/ui/index");
                return m;
            }));
        }
    }

    public class SwaggerDocsConfig
    {
        internal Func<HttpRequestMessage, string> RootUrlResolver = r => r.RequestUri.GetLeftPart(UriPartial.Authority) + r.GetRequestContext().VirtualPathRoot.TrimEnd('/');
        internal string Version = "v1";
        internal InfoBuilder Info = new InfoBuilder("API");
        internal List<string> XmlPaths = new List<string>();
        internal Func<IEnumerable<ApiDescription>, ApiDescription> ConflictResolver;
        XmlComments _xml;

        public void RootUrl(Func<HttpRequestMessage, string> rootUrl) { RootUrlResolver = rootUrl; }

        public InfoBuilder SingleApiVersion(string version, string title)
        {
            Version = version;
            return Info = new InfoBuilder(title);
        }

        /// <summary>Adds an XML documentation file; a Windows-style path (\) is mapped to /.</summary>
        public void IncludeXmlComments(string filePath) { XmlPaths.Add(filePath.Replace('\\', '/')); }

        public void ResolveConflictingActions(Func<IEnumerable<ApiDescription>, ApiDescription> conflictingActionsResolver) { ConflictResolver = conflictingActionsResolver; }

        internal JObject Generate(HttpConfiguration config, HttpRequestMessage r)
        {
            if (_xml == null) _xml = new XmlComments(XmlPaths);
            return new SwaggerGenerator(config.Services.GetApiExplorer(), this, _xml).GetSwagger(RootUrlResolver(r));
        }
    }

    public class InfoBuilder
    {
        internal string Title, Desc;

        internal InfoBuilder(string title) { Title = title; }

        public InfoBuilder Description(string description)
        {
            Desc = description;
            return this;
        }
    }

    public class SwaggerUiConfig
    {
        readonly Dictionary<string, Assembly> _styles = new Dictionary<string, Assembly>();

        public void InjectStylesheet(Assembly resourceAssembly, string resourceName) { _styles[resourceName] = resourceAssembly; }

        /// <summary>Kept for the caller; this UI has no "try it out" for any verb.</summary>
        public void SupportedSubmitMethods(params string[] methods) { }

        internal HttpResponseMessage Serve(HttpConfiguration config, SwaggerDocsConfig docs, HttpRequestMessage r)
        {
            var path = r.GetRouteData().Values["assetPath"] as string;
            Assembly a;
            if (path != null && path.StartsWith("ext/") && _styles.TryGetValue(path.Substring(4), out a))
            {
                var css = new StreamContent(a.GetManifestResourceStream(path.Substring(4)));
                css.Headers.ContentType = new MediaTypeHeaderValue("text/css");
                return new HttpResponseMessage { Content = css };
            }
            if (path != "index") return new HttpResponseMessage(HttpStatusCode.NotFound);
            // Renders a static HTML table of verbs, paths and summaries on the server. Swashbuckle
            // instead serves its embedded Swagger UI application, which fetches the docs in the
            // browser and can send requests to the API.
            var doc = docs.Generate(config, r);
            var sb = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + E(doc["info"]["title"]) + "</title>");
            foreach (var s in _styles.Keys) sb.Append("<link rel=\"stylesheet\" type=\"text/css\" href=\"ext/" + E(s) + "\">");
            sb.Append("</head><body><h1>" + E(doc["info"]["title"]) + "</h1><p>" + E(doc["info"]["description"]) + "</p><p><a href=\"../docs/" + E(docs.Version)
                + "\">swagger/docs/" + E(docs.Version) + "</a></p><table><tr><th>Verb</th><th>Path</th><th>Summary</th></tr>");
            foreach (JProperty p in doc["paths"])
                foreach (JProperty o in p.Value)
                    sb.Append("<tr class=\"" + o.Name + "\"><td class=\"verb\">" + o.Name.ToUpperInvariant() + "</td><td>" + E(p.Name) + "</td><td>" + E(o.Value["summary"]) + "</td></tr>");
            sb.Append("</table></body></html>");
            return new HttpResponseMessage { Content = new StringContent(sb.ToString(), Encoding.UTF8, "text/html") };
        }

        static string E(object s) { return WebUtility.HtmlEncode(s?.ToString()); }
    }

    class FuncHandler : HttpMessageHandler
    {
        readonly Func<HttpRequestMessage, HttpResponseMessage> _f;

        public FuncHandler(Func<HttpRequestMessage, HttpResponseMessage> f) { _f = f; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) { return Task.FromResult(_f(request)); }
    }
}
