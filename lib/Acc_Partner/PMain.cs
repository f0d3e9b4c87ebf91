// Acc_Partner.PMain: partners, shown as the shared module grid over the table partner.
using PluginModules;

namespace Acc_Partner
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("partner")
        {
        }
    }
}
