// Sto_Move.PMain: the stock moves, shown as the shared module grid over the table stock_move.
using PluginModules;

namespace Sto_Move
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move")
        {
        }
    }
}
