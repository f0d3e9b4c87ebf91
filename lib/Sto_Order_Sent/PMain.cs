// Sto_Order_Sent.PMain: the sent orders, shown as the shared module grid over the table order_sent.
using PluginModules;

namespace Sto_Order_Sent
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("order_sent")
        {
        }
    }
}
