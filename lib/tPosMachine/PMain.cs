// tPosMachine.PMain: the POS machines, shown as the shared module grid over the table pos_machine.
using PluginModules;

namespace tPosMachine
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("pos_machine")
        {
        }
    }
}
