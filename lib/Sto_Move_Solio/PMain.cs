// Sto_Move_Solio.PMain: the exchanges, shown as the shared module grid over the table stock_move.
using PluginModules;

namespace Sto_Move_Solio
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
