// ND_Jor.PMain: the social-insurance prescriptions. The remote register it reads is not reachable
// here, so it is the shared module grid over the table nd_jor; on OK the caller adds the rows of
// ds.Tables[tDetails] (with the copies of its item and barcode tables it put in ds) to the receipt.
using System.Data;
using PluginModules;

namespace ND_Jor
{
    public class PMain : ModuleGrid
    {
        public DataSet ds;
        public string tDetails = "nd_jor";

        public PMain() : base("nd_jor")
        {
            ds = data;
        }
    }
}
