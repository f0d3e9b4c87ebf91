// tModulePermission.PMain: the module permissions, shown as the shared module grid over the table
// modulePermissions.
using PluginModules;

namespace tModulePermission
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("modulePermissions")
        {
        }
    }
}
