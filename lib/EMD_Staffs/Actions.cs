// EMD_Staffs: the health-insurance e-prescription (EMD) side of a sale: the receipt attached to the
// current sale, and FSendDataToEMYaam, which sends the sales of a period to the Ministry of Health's
// service over HTTP/JSON.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PluginInterface;

namespace EMD_Staffs
{
    // An e-prescription receipt: its lines, as the module that read the prescription put them.
    public class EmdReceipt
    {
        public List<object> receiptDetails = new List<object>();
    }

    public static class Actions
    {
        // The e-prescription receipt attached to the sale being rung up; null when there is none.
        public static EmdReceipt emd_receipt;
    }

    // Sends the sale lines of the chosen days (tables sale, sale_line, product) to the ministry's
    // service and shows its answer.
    public class FSendDataToEMYaam : FormPlugin
    {
        private DateTimePicker fromDate = new DateTimePicker();
        private DateTimePicker toDate = new DateTimePicker();
        private Button sendButton = new Button();
        private Label resultLabel = new Label();

        public FSendDataToEMYaam()
        {
            Text = "ЭМЯ руу мэдээлэл илгээх";
            Size = new Size(420, 200);
            StartPosition = FormStartPosition.CenterParent;
            fromDate.Format = DateTimePickerFormat.Short;
            toDate.Format = DateTimePickerFormat.Short;
            fromDate.SetBounds(12, 12, 120, 24);
            toDate.SetBounds(144, 12, 120, 24);
            sendButton.SetBounds(276, 10, 120, 28);
            sendButton.Text = "Илгээх";
            resultLabel.SetBounds(12, 50, 384, 100);
            Controls.AddRange(new Control[] { fromDate, toDate, sendButton, resultLabel });
            sendButton.Click += delegate { resultLabel.Text = Send(fromDate.Value.Date, toDate.Value.Date.AddDays(1)); };
        }

        private string Send(DateTime from, DateTime to)
        {
            DataTable lines = new DataTable("lines");
            try
            {
                using (SqlCommand command = new SqlCommand("select s.id sale_id, s.sale_date, p.name, p.reg_no, l.qty, l.price, l.amount from sale s join sale_line l on l.sale_id = s.id left join product p on p.id = l.product_id where s.sale_date >= @from and s.sale_date < @to order by s.id, l.id", Conn))
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    command.Parameters.AddWithValue("@from", from);
                    command.Parameters.AddWithValue("@to", to);
                    adapter.Fill(lines);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            if (lines.Rows.Count == 0)
            {
                return "Илгээх борлуулалт алга.";
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    JObject answer = JObject.Parse(client.UploadString(DefaultSettings.emd_url + "receipts", JsonConvert.SerializeObject(lines)));
                    return ((bool?)answer["success"] ?? false ? "OK: " : "Алдаа: ") + (string)answer["message"];
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
