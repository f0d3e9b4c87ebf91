// tUserActionLog.PMain: the user action log (the messages cSetHomeMessages logs), newest first, a
// read-only report in the shared module grid.
using PluginModules;

namespace tUserActionLog
{
    public class PMain : ModuleGrid
    {
        public PMain() : base("home_message", "select * from home_message order by label_date desc")
        {
        }
    }
}
