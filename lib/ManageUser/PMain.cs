// ManageUser.PMain: the users, shown as the shared module grid over the table users.
using PluginModules;

namespace ManageUser
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("users")
        {
        }
    }
}
