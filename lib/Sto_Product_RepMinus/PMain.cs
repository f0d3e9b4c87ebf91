// Sto_Product_RepMinus.PMain: the products with negative stock, a read-only report in the shared
// module grid.
using PluginModules;

namespace Sto_Product_RepMinus
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_report_minus", "select p.id, p.name, s.warehouse_id, s.qty from product p join v_stock_on_hand s on s.product_id = p.id where s.qty < 0 order by p.name")
        {
        }
    }
}
