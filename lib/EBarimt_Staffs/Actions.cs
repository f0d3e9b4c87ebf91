// EBarimt_Staffs: client of the tax authority's e-receipt service (PosAPI) over HTTP/JSON:
// getInformation, sendData and put (an offline sale registered as a VAT receipt), and the manual
// sync window FSyncWithVAT.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PluginInterface;

namespace EBarimt_Staffs
{
    public class ExtraInfo
    {
        public string lastSentDate;
        public object countLottery;
    }

    public class API_Info
    {
        public bool is_succeeded;
        public string errmsg = string.Empty;
        public string registerNo = string.Empty;
        public string branchNo = string.Empty;
        public string posId = string.Empty;
        public ExtraInfo extraInfo;
    }

    public class SendData_Output
    {
        public bool success;
        public int errorCode;
        public string message = string.Empty;
    }

    public class VAT_Common_Output
    {
        public bool is_succeeded;
        public string msg = string.Empty;
    }

    public static class Actions
    {
        private static JObject Call(string name, object body)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                string answer;
                if (body == null)
                {
                    answer = client.DownloadString(FormPlugin.DefaultSettings.posapi_url + name);
                }
                else
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    answer = client.UploadString(FormPlugin.DefaultSettings.posapi_url + name, JsonConvert.SerializeObject(body));
                }
                return JObject.Parse(answer);
            }
        }

        public static API_Info API_getInformation()
        {
            API_Info info = new API_Info();
            try
            {
                JObject answer = Call("getInformation", null);
                info.is_succeeded = (bool?)answer["success"] ?? false;
                info.errmsg = (string)answer["message"] ?? string.Empty;
                info.registerNo = (string)answer["registerNo"] ?? string.Empty;
                info.branchNo = (string)answer["branchNo"] ?? string.Empty;
                info.posId = (string)answer["posId"] ?? string.Empty;
                JObject extra = answer["extraInfo"] as JObject;
                if (extra != null)
                {
                    info.extraInfo = new ExtraInfo();
                    info.extraInfo.lastSentDate = (string)extra["lastSentDate"];
                    info.extraInfo.countLottery = ((JValue)extra["countLottery"] ?? new JValue(0)).Value;
                }
            }
            catch (Exception ex)
            {
                info.is_succeeded = false;
                info.errmsg = "PosAPI: " + ex.Message;
            }
            return info;
        }

        // Sends the receipts the service keeps to the tax authority.
        public static SendData_Output SendData()
        {
            SendData_Output output = new SendData_Output();
            try
            {
                JObject answer = Call("sendData", null);
                output.success = (bool?)answer["success"] ?? false;
                output.errorCode = (int?)answer["errorCode"] ?? 0;
                output.message = (string)answer["message"] ?? string.Empty;
            }
            catch (Exception ex)
            {
                output.success = false;
                output.errorCode = -1;
                output.message = ex.Message;
            }
            return output;
        }

        // Registers an offline sale (its header row and line rows, every column) as a VAT receipt.
        // On success the receipt's billId goes into the header's trans_id_server column when it has one.
        public static VAT_Common_Output PUT_VAT_Offline(DataRow header, List<DataRow> lines)
        {
            VAT_Common_Output output = new VAT_Common_Output();
            List<Dictionary<string, object>> lineValues = new List<Dictionary<string, object>>();
            foreach (DataRow line in lines)
            {
                lineValues.Add(Values(line));
            }
            Dictionary<string, object> body = new Dictionary<string, object>();
            body["registerNo"] = FormPlugin.DefaultSettings.posapi_regno;
            body["branchNo"] = FormPlugin.DefaultSettings.posapi_branchNo;
            body["posId"] = FormPlugin.DefaultSettings.posapi_id;
            body["header"] = Values(header);
            body["lines"] = lineValues;
            try
            {
                JObject answer = Call("put", body);
                output.is_succeeded = (bool?)answer["success"] ?? false;
                output.msg = (string)answer["message"] ?? string.Empty;
                if (output.is_succeeded && header.Table.Columns.Contains("trans_id_server"))
                {
                    header["trans_id_server"] = (string)answer["billId"];
                }
            }
            catch (Exception ex)
            {
                output.is_succeeded = false;
                output.msg = "PosAPI: " + ex.Message;
            }
            return output;
        }

        private static Dictionary<string, object> Values(DataRow row)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (DataColumn column in row.Table.Columns)
            {
                values[column.ColumnName] = row[column] == DBNull.Value ? null : row[column];
            }
            return values;
        }
    }

    // Manual sync: sends the kept receipts (Actions.SendData) as soon as it opens and shows the answer.
    public class FSyncWithVAT : FormPlugin
    {
        public string result = string.Empty;
        public bool success;

        private Label resultLabel = new Label();
        private Button closeButton = new Button();

        public FSyncWithVAT()
        {
            Text = "Цахим баримт синк";
            Size = new Size(420, 180);
            StartPosition = FormStartPosition.CenterParent;
            resultLabel.Dock = DockStyle.Fill;
            resultLabel.TextAlign = ContentAlignment.MiddleCenter;
            resultLabel.Text = "...";
            closeButton.Dock = DockStyle.Bottom;
            closeButton.Text = "OK";
            closeButton.Enabled = false;
            closeButton.DialogResult = DialogResult.OK;
            Controls.Add(resultLabel);
            Controls.Add(closeButton);
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate(object sender, DoWorkEventArgs e) { e.Result = Actions.SendData(); };
            worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                // Mono may raise this on another thread than the window's: the answer is shown on the window's own.
                if (InvokeRequired)
                {
                    BeginInvoke((MethodInvoker)delegate { ShowResult((SendData_Output)e.Result); });
                    return;
                }
                ShowResult((SendData_Output)e.Result);
            };
            Shown += delegate { worker.RunWorkerAsync(); };
            FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = worker.IsBusy; };
        }

        private void ShowResult(SendData_Output output)
        {
            success = output.success;
            result = output.success ? output.message : output.errorCode.ToString() + ": " + output.message;
            resultLabel.Text = result;
            closeButton.Enabled = true;
        }
    }
}
