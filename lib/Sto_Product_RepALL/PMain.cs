// Sto_Product_RepALL.PMain: every product with its stock on hand in each warehouse, a read-only report
// in the shared module grid.
using PluginModules;

namespace Sto_Product_RepALL
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_report_all", "select p.id, p.name, s.warehouse_id, isnull(s.qty, 0) as qty from product p left join v_stock_on_hand s on s.product_id = p.id order by p.name")
        {
        }
    }
}
