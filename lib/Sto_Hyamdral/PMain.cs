// Sto_Hyamdral.PMain: the discounts (the products' sale prices), shown as the shared module grid over
// the table product.
using PluginModules;

namespace Sto_Hyamdral
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("product")
        {
        }
    }
}
