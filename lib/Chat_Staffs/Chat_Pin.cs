// Chat_Staffs: the staff panel at the bottom of the main window, listing the users of the company
// database (table users) by name.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using PluginInterface;

namespace Chat_Staffs
{
    public class Chat_Pin : UserControl
    {
        private ListBox staffList = new ListBox();

        public Chat_Pin()
        {
            Size = new Size(200, 120);
            staffList.Dock = DockStyle.Fill;
            staffList.IntegralHeight = false;
            Controls.Add(staffList);
        }

        // Fills the list from the users table over the program's connection; without an open
        // connection the list stays empty, and a failed query leaves one line saying why.
        public void LoadStaffs()
        {
            staffList.Items.Clear();
            SqlConnection conn = FormPlugin.DBRes.conn;
            if (conn == null || conn.State != ConnectionState.Open)
            {
                return;
            }
            try
            {
                using (SqlCommand command = new SqlCommand("select user_name from users order by user_name", conn))
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        staffList.Items.Add(reader[0].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                staffList.Items.Add(ex.Message);
            }
        }
    }
}
