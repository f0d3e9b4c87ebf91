// tCart.PMain: the carts, shown as the shared module grid over the table cart.
using PluginModules;

namespace tCart
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("cart")
        {
        }
    }
}
