// Sto_Zarlaga_Tovchoo.PMain: the issued quantity of each product in the active warehouse, a read-only
// report in the shared module grid.
using PluginModules;

namespace Sto_Zarlaga_Tovchoo
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("issue_summary", "select m.product_id, p.name, sum(m.qty_out) as qty_out from stock_move m left join product p on p.id = m.product_id where m.warehouse_id = @warehouse_id group by m.product_id, p.name")
        {
        }
    }
}
