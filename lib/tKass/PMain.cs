// tKass.PMain: the cash registers, shown as the shared module grid over the table kass.
using PluginModules;

namespace tKass
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("kass")
        {
        }
    }
}
