// PluginInterface: the result a module hands back to its host, and the delegates through which
// modules call back into the main window.
using System.Data.SqlClient;

namespace PluginInterface
{
    public enum ModuleResultType
    {
        None
    }

    public class ModuleResult
    {
        public ModuleResultType resultType;

        // The module's answers; [1] is "the module saved a change" (bool).
        public object[] resultList;

        public ModuleResult(ModuleResultType type)
        {
            resultType = type;
        }
    }

    public delegate ModuleResult TOnSenderCallModule(string moduleName, object[] args);

    public delegate void TOnWriteLog(string message, SqlConnection conn);

    public delegate void TonReConnectToDB(SqlConnection conn, string caption);

    // Stored with a home-screen message and handed on; called with the message's key when clicked.
    public delegate void TOnCustomMsgClick(string key);
}
