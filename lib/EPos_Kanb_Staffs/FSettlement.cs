// EPos_Kanb_Staffs: the bank card terminal's end-of-day settlement, asked of the terminal's
// service over HTTP/JSON; the window shows the count and total it closed.
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PluginInterface;

namespace EPos_Kanb_Staffs
{
    public class FSettlement : FormPlugin
    {
        private Button settleButton = new Button();
        private Label resultLabel = new Label();

        public FSettlement()
        {
            Text = "Картын терминал: өдрийн хаалт";
            Size = new Size(420, 200);
            StartPosition = FormStartPosition.CenterParent;
            settleButton.Dock = DockStyle.Top;
            settleButton.Height = 32;
            settleButton.Text = "Хаалт хийх";
            resultLabel.Dock = DockStyle.Fill;
            resultLabel.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(resultLabel);
            Controls.Add(settleButton);
            settleButton.Click += delegate { resultLabel.Text = Settle(); };
        }

        private static string Settle()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    JObject answer = JObject.Parse(client.UploadString(DefaultSettings.epos_url + "settlement", "{}"));
                    if (!((bool?)answer["success"] ?? false))
                    {
                        return "Алдаа: " + (string)answer["message"];
                    }
                    return "Гүйлгээ: " + (int?)answer["count"] + "\nДүн: " + (decimal?)answer["amount"];
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
