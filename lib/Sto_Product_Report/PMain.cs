// Sto_Product_Report.PMain: the stock on hand in the active warehouse, a read-only report in the
// shared module grid.
using PluginModules;

namespace Sto_Product_Report
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_report", "select p.id, p.name, s.qty from product p join v_stock_on_hand s on s.product_id = p.id where s.warehouse_id = @warehouse_id order by p.name")
        {
        }
    }
}
