// Sto_Move_Solio_Rep.PMain: the quantities moved in and out per product and warehouse, a read-only
// report in the shared module grid.
using PluginModules;

namespace Sto_Move_Solio_Rep
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("exchange_report", "select product_id, warehouse_id, sum(qty_in) as qty_in, sum(qty_out) as qty_out from stock_move group by product_id, warehouse_id")
        {
        }
    }
}
