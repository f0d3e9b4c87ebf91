// Pos_Move.PMain: the POS sales, shown as the shared module grid over the table sale.
using PluginModules;

namespace Pos_Move
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("sale")
        {
        }
    }
}
