// Sto_Product_Category.PMain: the product categories, shown as the shared module grid over the table
// product_category.
using PluginModules;

namespace Sto_Product_Category
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("product_category")
        {
        }
    }
}
