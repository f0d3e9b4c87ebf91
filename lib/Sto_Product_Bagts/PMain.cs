// Sto_Product_Bagts.PMain: the product bundles, shown as the shared module grid over the table
// product_bundle.
using PluginModules;

namespace Sto_Product_Bagts
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("product_bundle")
        {
        }
    }
}
