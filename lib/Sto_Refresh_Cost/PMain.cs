// Sto_Refresh_Cost.PMain: the products' costs, shown as the shared module grid over the table product.
using PluginModules;

namespace Sto_Refresh_Cost
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("product")
        {
        }
    }
}
