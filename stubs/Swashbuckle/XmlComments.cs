// Stand-in for Swashbuckle.Core 5.x: reads the <summary> of methods from XML documentation files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Swashbuckle.Swagger.Annotations
{
    public class XmlComments
    {
        readonly Dictionary<string, string> _summaries = new Dictionary<string, string>();

        public XmlComments(IEnumerable<string> paths)
        {
            foreach (var path in paths)
                foreach (var m in XDocument.Load(Find(path)).Descendants("member"))
                {
                    // Only summary text is kept. Remarks, param and returns elements are dropped,
                    // whereas Swashbuckle applies them to operation, parameter and response
                    // descriptions.
                    var s = m.Element("summary");
                    if (s != null) _summaries[(string)m.Attribute("name")] = Regex.Replace(s.Value.Trim(), @"\s+", " ");
                }
        }

        /// <summary>The summary of a method, looked up by its documentation id on the type that declares it.</summary>
        public string Summary(MethodInfo method)
        {
            var type = method.DeclaringType;
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                type = type.GetGenericTypeDefinition();
                method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .First(m => m.MetadataToken == method.MetadataToken);
            }
            var ps = method.GetParameters();
            var id = "M:" + type.FullName.Replace('+', '.') + "." + method.Name + (ps.Length == 0 ? "" : "(" + string.Join(",", ps.Select(p => Id(p.ParameterType))) + ")");
            string s;
            return _summaries.TryGetValue(id, out s) ? s : null;
        }

        static string Id(Type t)
        {
            if (t.IsGenericParameter) return (t.DeclaringMethod != null ? "``" : "`") + t.GenericParameterPosition;
            if (t.IsByRef) return Id(t.GetElementType()) + "@";
            if (t.IsArray) return Id(t.GetElementType()) + "[]";
            if (t.IsGenericType) return t.GetGenericTypeDefinition().FullName.Split('`')[0].Replace('+', '.') + "{" + string.Join(",", t.GetGenericArguments().Select(Id)) + "}";
            return t.FullName.Replace('+', '.');
        }

        // File names differ in case on Linux (X.XML asked, X.xml built): match the name ignoring case.
        static string Find(string path)
        {
            var dir = Path.GetDirectoryName(path);
            if (System.IO.File.Exists(path) || !Directory.Exists(dir)) return path;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase)) ?? path;
        }
    }
}
