// Sto_Order_Sell.PMain: the sales orders, shown as the shared module grid over the table order_sell.
using PluginModules;

namespace Sto_Order_Sell
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("order_sell")
        {
        }
    }
}
