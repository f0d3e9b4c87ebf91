// Sto_Order_Buy.PMain: the purchase orders, shown as the shared module grid over the table order_buy.
using PluginModules;

namespace Sto_Order_Buy
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("order_buy")
        {
        }
    }
}
