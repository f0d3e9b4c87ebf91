// tRole.PMain: the roles, shown as the shared module grid over the table role.
using PluginModules;

namespace tRole
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("role")
        {
        }
    }
}
