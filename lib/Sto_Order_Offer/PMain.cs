// Sto_Order_Offer.PMain: the offers, shown as the shared module grid over the table order_offer.
using PluginModules;

namespace Sto_Order_Offer
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("order_offer")
        {
        }
    }
}
