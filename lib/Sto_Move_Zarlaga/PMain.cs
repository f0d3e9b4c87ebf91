// Sto_Move_Zarlaga.PMain: the stock issues, shown as the shared module grid over the table stock_move.
using PluginModules;

namespace Sto_Move_Zarlaga
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
