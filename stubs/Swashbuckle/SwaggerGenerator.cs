// Stand-in for Swashbuckle.Core 5.x: builds the Swagger 2.0 document from Web API's IApiExplorer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Description;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Swashbuckle.Application;
using Swashbuckle.Swagger.Annotations;

namespace Swashbuckle.Swagger
{
    public class SwaggerGenerator
    {
        readonly IApiExplorer _explorer;
        readonly SwaggerDocsConfig _config;
        readonly XmlComments _xml;
        readonly JObject _defs = new JObject();

        public SwaggerGenerator(IApiExplorer explorer, SwaggerDocsConfig config, XmlComments xml) { _explorer = explorer; _config = config; _xml = xml; }

        public JObject GetSwagger(string rootUrl)
        {
            var root = new Uri(rootUrl);
            var paths = new JObject();
            foreach (var path in _explorer.ApiDescriptions.GroupBy(d => "/" + d.RelativePath.Split('?')[0]).OrderBy(g => g.Key))
            {
                var item = new JObject();
                foreach (var verb in path.GroupBy(d => d.HttpMethod.Method.ToLowerInvariant()))
                    item[verb.Key] = Operation(verb.Count() == 1 ? verb.First() : Resolve(verb));
                paths[path.Key] = item;
            }
            var info = new JObject { ["version"] = _config.Version, ["title"] = _config.Info.Title };
            if (_config.Info.Desc != null) info["description"] = _config.Info.Desc;
            return new JObject
            {
                ["swagger"] = "2.0", ["info"] = info, ["host"] = root.Authority, ["basePath"] = root.AbsolutePath,
                ["schemes"] = new JArray(root.Scheme), ["paths"] = paths, ["definitions"] = _defs
            };
        }

        ApiDescription Resolve(IEnumerable<ApiDescription> conflicting)
        {
            if (_config.ConflictResolver == null)
                throw new NotSupportedException("Conflicting actions on " + conflicting.First().RelativePath + "; use ResolveConflictingActions.");
            return _config.ConflictResolver(conflicting);
        }

        JObject Operation(ApiDescription d)
        {
            var action = d.ActionDescriptor;
            var controller = action.ControllerDescriptor.ControllerName;
            // Operations get no consumes or produces lists. Swashbuckle fills those from the media
            // types of the configured formatters.
            var op = new JObject { ["tags"] = new JArray(controller), ["operationId"] = controller + "_" + action.ActionName };
            var method = (action as ReflectedHttpActionDescriptor)?.MethodInfo;
            var summary = method == null ? null : _xml.Summary(method);
            if (summary != null) op["summary"] = summary;
            var template = d.RelativePath.Split('?')[0];
            var parameters = new JArray();
            foreach (var p in d.ParameterDescriptions)
            {
                var type = p.ParameterDescriptor.ParameterType;
                var inPath = template.Contains("{" + p.Name + "}");
                var j = new JObject { ["name"] = p.Name, ["in"] = p.Source == ApiParameterSource.FromBody ? "body" : inPath ? "path" : "query", ["required"] = inPath || !p.ParameterDescriptor.IsOptional };
                var schema = Schema(type);
                if (p.Source == ApiParameterSource.FromBody) j["schema"] = schema;
                else j["type"] = schema["type"] ?? "string";
                parameters.Add(j);
            }
            if (parameters.Count > 0) op["parameters"] = parameters;
            var rt = d.ResponseDescription.ResponseType ?? d.ResponseDescription.DeclaredType;
            var response = new JObject { ["description"] = "OK" };
            if (rt == null || rt == typeof(void)) response["description"] = "No Content";
            else if (!typeof(HttpResponseMessage).IsAssignableFrom(rt) && !typeof(IHttpActionResult).IsAssignableFrom(rt)) response["schema"] = Schema(rt);
            op["responses"] = new JObject { [rt == null || rt == typeof(void) ? "204" : "200"] = response };
            return op;
        }

        JObject Schema(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            // An enum yields its underlying type's code here, so it maps to a bare integer schema.
            // Swashbuckle also adds an enum list of the values.
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: return Prim("boolean", null);
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32: return Prim("integer", "int32");
                case TypeCode.Int64: case TypeCode.UInt64: return Prim("integer", "int64");
                case TypeCode.Single: return Prim("number", "float");
                case TypeCode.Double: case TypeCode.Decimal: return Prim("number", "double");
                case TypeCode.DateTime: return Prim("string", "date-time");
                case TypeCode.String: case TypeCode.Char: return Prim("string", null);
            }
            if (t == typeof(Guid) || t == typeof(TimeSpan)) return Prim("string", null);
            if (t == typeof(DateTimeOffset)) return Prim("string", "date-time");
            if (t == typeof(byte[])) return Prim("string", "byte");
            if (t == typeof(object) || typeof(IDictionary).IsAssignableFrom(t) || typeof(JToken).IsAssignableFrom(t)) return Prim("object", null);
            var item = t.IsArray ? t.GetElementType() : t.GetInterfaces().Concat(new[] { t })
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (item != null) return new JObject { ["type"] = "array", ["items"] = Schema(item) };
            if (typeof(IEnumerable).IsAssignableFrom(t)) return new JObject { ["type"] = "array", ["items"] = Prim("object", null) };
            var name = Name(t);
            if (_defs[name] == null)
            {
                var props = new JObject();
                _defs[name] = new JObject { ["type"] = "object", ["properties"] = props };
                // Schemas use the CLR property names and skip fields. Swashbuckle reads the
                // formatter's Json.NET contract resolver, so a JsonProperty rename, a camel-case
                // resolver and public fields show up in its schemas.
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(JsonIgnoreAttribute), true)))
                    props[p.Name] = Schema(p.PropertyType);
            }
            return new JObject { ["$ref"] = "#/definitions/" + name };
        }

        static JObject Prim(string type, string format)
        {
            var j = new JObject { ["type"] = type };
            if (format != null) j["format"] = format;
            return j;
        }

        static string Name(Type t)
        {
            return t.IsGenericType ? t.Name.Split('`')[0] + "[" + string.Join(",", t.GetGenericArguments().Select(Name)) + "]" : t.Name;
        }
    }
}
