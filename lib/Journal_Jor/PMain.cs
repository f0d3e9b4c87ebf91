// Journal_Jor.PMain: the prescription journal, shown as the shared module grid over the table jor.
using PluginModules;

namespace Journal_Jor
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("jor")
        {
        }
    }
}
