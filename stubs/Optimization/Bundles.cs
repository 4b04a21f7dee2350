// Stand-in for Microsoft.AspNet.Web.Optimization: the bundle registry BundleConfig fills (no minifying or serving).
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        readonly List<string> _files = new List<string>();

        public Bundle(string virtualPath) { Path = virtualPath; }

        public string Path { get; }

        public IReadOnlyList<string> Files => _files;

        public virtual Bundle Include(params string[] virtualPaths)
        {
            // Stores each path exactly as given, with no check or wildcard expansion. The library
            // rejects a path that does not start with ~/.
            _files.AddRange(virtualPaths);
            return this;
        }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle> { }

    public static class BundleTable
    {
        public static bool EnableOptimizations { get; set; }

        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public static class Styles
    {
        public static string DefaultTagFormat { get; set; } = "<link href=\"{0}\" rel=\"stylesheet\"/>";
    }

    public static class Scripts
    {
        public static string DefaultTagFormat { get; set; } = "<script src=\"{0}\"></script>";
    }
}
