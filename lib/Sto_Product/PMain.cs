// Sto_Product.PMain: the products, shown as the shared module grid over the table product.
using PluginModules;

namespace Sto_Product
{
    public class PMain : ModuleGrid
    {
        // Set by the caller; the grid has no print of its own, so nothing reads it.
        public bool isPrintable;

        public PMain() : base("product")
        {
        }
    }
}
