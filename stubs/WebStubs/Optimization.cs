// Stand-in for System.Web.Optimization (Microsoft ASP.NET Web Optimization), which no package
// registry here serves: only the members the site calls. A bundle keeps its virtual path and the
// virtual paths of the files it includes; the collection keeps the bundles by path.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Web.Optimization
{
    public class Bundle
    {
        readonly List<string> incluidos = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }

        public virtual Bundle Include(params string[] virtualPaths)
        {
            incluidos.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class BundleCollection : KeyedCollection<string, Bundle>
    {
        public BundleCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        protected override string GetKeyForItem(Bundle item)
        {
            return item.Path;
        }
    }

    public static class BundleTable
    {
        static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }
    }
}
