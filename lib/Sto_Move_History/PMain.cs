// Sto_Move_History.PMain: the stock moves, newest first, a read-only report in the shared module grid.
using PluginModules;

namespace Sto_Move_History
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("stock_move_history", "select * from stock_move order by move_date desc")
        {
        }
    }
}
