// PluginInterface._static: the UI culture and the resource manager over the program's embedded
// resources (images asked for by name; a name that is not there gives null). MiniFunc: small checks.
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace PluginInterface
{
    public static class _static
    {
        public static ResourceManager rm = new QuietResourceManager();

        // Sets the UI culture (the machine's when cultureName is empty or unknown) and points rm
        // at the resources of resourceAssembly.
        public static void _Culture(string cultureName, Assembly resourceAssembly)
        {
            try
            {
                if (!string.IsNullOrEmpty(cultureName))
                {
                    CultureInfo culture = new CultureInfo(cultureName);
                    Thread.CurrentThread.CurrentUICulture = culture;
                    CultureInfo.DefaultThreadCurrentUICulture = culture;
                }
            }
            catch (System.ArgumentException)
            {
            }
            // The program's resources are the embedded "….Resources.resources" set, if it has one.
            foreach (string name in resourceAssembly.GetManifestResourceNames())
            {
                if (name.EndsWith(".Resources.resources"))
                {
                    rm = new QuietResourceManager(name.Substring(0, name.Length - ".resources".Length), resourceAssembly);
                    return;
                }
            }
            rm = new QuietResourceManager();
        }

        private class QuietResourceManager : ResourceManager
        {
            public QuietResourceManager()
            {
            }

            public QuietResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
            {
            }

            public override object GetObject(string name)
            {
                return GetObject(name, null);
            }

            public override object GetObject(string name, CultureInfo culture)
            {
                if (MainAssembly == null)
                {
                    return null;
                }
                try
                {
                    return base.GetObject(name, culture);
                }
                catch (MissingManifestResourceException)
                {
                    return null;
                }
            }
        }
    }

    public static class MiniFunc
    {
        public static bool isFloat(string s)
        {
            decimal d;
            return decimal.TryParse(s, out d);
        }
    }
}
