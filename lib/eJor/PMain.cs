// eJor.PMain: the e-prescriptions. The e-health register it reads is not reachable here, so it is the
// shared module grid over the table ejor; on OK the caller adds the rows of ds.Tables[tDetails] to the
// receipt and hands guid and jor_key (taken from the focused row) to the payment window.
using System.Data;
using System.Windows.Forms;
using PluginModules;

namespace eJor
{
    public class PMain : ModuleGrid
    {
        public DataSet ds;
        public string tDetails = "ejor";
        public string guid = string.Empty;
        public string jor_key = string.Empty;

        public PMain() : base("ejor")
        {
            ds = data;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            DataRowView focused = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (DialogResult == DialogResult.OK && focused != null)
            {
                guid = focused["guid"].ToString();
                jor_key = focused["jor_key"].ToString();
            }
        }
    }
}
