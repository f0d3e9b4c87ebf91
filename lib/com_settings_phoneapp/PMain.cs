// com_settings_phoneapp.PMain: the phone-app settings, shown as the shared module grid over the table
// phoneapp_setting.
using PluginModules;

namespace com_settings_phoneapp
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("phoneapp_setting")
        {
        }
    }
}
