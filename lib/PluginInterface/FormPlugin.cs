// PluginInterface.FormPlugin: the base form of the program's windows and of every module. It
// carries the shared session state (user, licence, connection), the static events through which
// modules call the main window, and the database and web helpers they share.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace PluginInterface
{
    public partial class FormPlugin : XtraForm
    {
        public static int UserID;
        public static string UserLoginName = string.Empty;
        public static string UserRole = string.Empty;
        public static object com_server = string.Empty;
        public static object com_hdd_id = string.Empty;
        public static int activation_id = -1;
        public static string activation_end_date_encoded = string.Empty;
        public static bool is_db_online;
        public static bool com_is_supplier;
        public static string orion_token = string.Empty;
        public static string last_successfull_update_no = "0";

        // The values a database cell or a Tag counts as empty.
        public static List<object> NULL = new List<object> { null, DBNull.Value, string.Empty };

        // Set by the main window; modules call through them.
        public static TOnSenderCallModule onSenderCallModule;
        public static TOnWriteLog onWriteLog;
        public static TonReConnectToDB onReConnectToDB;

        // The last message given to SetOrShowErrMsg.
        public static string err_msg = string.Empty;

        // The connection string of the connection ConnectToInnerDB(string, string) last opened
        // (an open SqlConnection hides its password, so it is kept here for the inner connections).
        private static SqlConnection openedConn;
        private static string openedConnString;

        public SqlConnection Conn { get; set; }

        public XtraForm _parent_form { get; set; }

        // Set by a module when it changed data, so the host reloads.
        public bool IsDBChanged { get; set; }

        // True until the form's own load code ends it.
        protected bool isLoading = true;

        // Shows the form modally; resultList holds { DialogResult, IsDBChanged }. A module that
        // reads args overrides it.
        public virtual ModuleResult ShowDialog(object owner, object[] args)
        {
            IWin32Window window = owner as IWin32Window;
            DialogResult dialogResult = window != null && owner != this ? ShowDialog(window) : ShowDialog();
            ModuleResult result = new ModuleResult(ModuleResultType.None);
            result.resultList = new object[] { dialogResult, IsDBChanged };
            return result;
        }

        // Opens a module through the main window's handler (permission check, then Assembly.Load).
        public static ModuleResult ShowModule(string moduleName)
        {
            if (onSenderCallModule == null)
            {
                return new ModuleResult(ModuleResultType.None);
            }
            return onSenderCallModule(moduleName, null);
        }

        public static void SetOrShowErrMsg(string msg)
        {
            err_msg = msg;
            MessageBox.Show(msg);
        }

        public static void ShowLoading(FLoadingForm.TheProcess process, string caption)
        {
            ShowLoading(process, null, caption);
        }

        public static void ShowLoading(FLoadingForm.TheProcess process, FLoadingForm.TheActionIfSucceed onSuccess, string caption)
        {
            bool succeeded;
            using (FLoadingForm form = new FLoadingForm(process, caption))
            {
                form.ShowDialog();
                succeeded = form.error == null;
                if (!succeeded)
                {
                    SetOrShowErrMsg(form.error.Message);
                }
            }
            if (succeeded && onSuccess != null)
            {
                onSuccess();
            }
        }

        // Opens a second connection to the current database; the argument only names the caller.
        public static Common_Output ConnectToInnerDB(string caller)
        {
            if (DBRes.conn == null)
            {
                Common_Output output = new Common_Output();
                output.msg = "Өгөгдлийн сантай холбогдоогүй байна.";
                return output;
            }
            string connectionString = DBRes.conn == openedConn ? openedConnString : DBRes.conn.ConnectionString;
            return OpenConnection(connectionString);
        }

        // Opens the connection string given; a string that is not a plain connection string ends in
        // the error result.
        public static Common_Output ConnectToInnerDB(string connectionString, string extra)
        {
            Common_Output output = OpenConnection(connectionString);
            if (output.is_succeeded)
            {
                openedConn = (SqlConnection)output.object_result;
                openedConnString = connectionString;
            }
            return output;
        }

        private static Common_Output OpenConnection(string connectionString)
        {
            Common_Output output = new Common_Output();
            SqlConnection connection = null;
            try
            {
                connection = new SqlConnection(connectionString);
                connection.Open();
                output.object_result = connection;
                output.is_succeeded = true;
            }
            catch (Exception ex)
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
                SqlException sqlEx = ex as SqlException;
                if (sqlEx != null)
                {
                    output.status_code = sqlEx.Number;
                }
                output.msg = ex.Message;
            }
            return output;
        }

        public static bool fillQuery12(DataSet ds, string sql, string tableName, List<SqlParameter> pars)
        {
            return fillQuery12(ds, sql, tableName, DBRes.conn, pars, null, CommandTypeOf(sql));
        }

        // A bare name without spaces runs as a stored procedure, anything else as SQL text.
        internal static CommandType CommandTypeOf(string sql)
        {
            return sql.Trim().IndexOf(' ') < 0 ? CommandType.StoredProcedure : CommandType.Text;
        }

        // Fills ds.Tables[tableName]; on an error the message goes to SetOrShowErrMsg and false is
        // returned. The parameters are released again, so a caller can reuse them.
        public static bool fillQuery12(DataSet ds, string sql, string tableName, SqlConnection conn, List<SqlParameter> pars, SqlTransaction tran, CommandType commandType)
        {
            using (SqlCommand command = new SqlCommand(sql, conn, tran))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                command.CommandType = commandType;
                try
                {
                    if (pars != null)
                    {
                        command.Parameters.AddRange(pars.ToArray());
                    }
                    adapter.Fill(ds, tableName);
                    return true;
                }
                catch (Exception ex)
                {
                    SetOrShowErrMsg(ex.Message);
                    return false;
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }

        public static SqlParameter AddParam(List<SqlParameter> list, SqlParameter p)
        {
            list.Add(p);
            return p;
        }

        // Quotes a value for a DataTable.Select filter: "col = " + EscapeEqualOperator(x).
        public static string EscapeEqualOperator(string s)
        {
            return "'" + s.Replace("'", "''") + "'";
        }

        // Re-enables the database triggers that the export/import sync needs; "" or the error text.
        public static string EnableTriggers()
        {
            try
            {
                using (SqlCommand command = new SqlCommand("ENABLE TRIGGER ALL ON DATABASE", DBRes.conn))
                {
                    command.ExecuteNonQuery();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        // True when the product's web server (DefaultSettings.WebApiURL) answers at all.
        public static bool CheckForInternetConnection()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(DefaultSettings.WebApiURL);
                request.Timeout = 3000;
                using (request.GetResponse())
                {
                }
                return true;
            }
            catch (WebException ex)
            {
                return ex.Response != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // The machine's serial as the activation dialog shows it: 16 hex digits in groups of 4,
        // made from the disk id (com_hdd_id, else the volume serial or /etc/machine-id).
        public static string GetSerialCode()
        {
            string id = com_hdd_id.ToString();
            if (id == string.Empty)
            {
                id = ReadMachineId();
            }
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(id));
            }
            string hex = BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty);
            return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
        }

        private static string ReadMachineId()
        {
            try
            {
                using (ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\""))
                {
                    disk.Get();
                    return disk["VolumeSerialNumber"].ToString();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                return File.ReadAllText("/etc/machine-id").Trim();
            }
            catch (Exception)
            {
                return Environment.MachineName;
            }
        }

        // No activation key scheme is written: every code is refused (-1).
        public static int CheckActivationCode(string serial, string code)
        {
            return -1;
        }

        // Asks nothing: the web service's address and answer are unknown, so VAT stays as set.
        public bool CheckIfOrionDisabledVAT()
        {
            return false;
        }

        // Opens the user manuals page of the product's web server in the browser.
        public void OpenUserManuals()
        {
            try
            {
                Process.Start(DefaultSettings.WebApiURL + "manuals/");
            }
            catch (Exception ex)
            {
                SetOrShowErrMsg(ex.Message);
            }
        }

        // The chosen day with the system clock's time of day.
        public DateTime ReviseDateTime(DateTime chosen, DateTime systemDate, bool flag)
        {
            return chosen.Date + systemDate.TimeOfDay;
        }

        // Fetches DefaultSettings.WebApiURL + url (a JSON object whose rootName member is an array
        // of rows) into ds.Tables[tableName]; with useToken, orion_token goes in the authHeader header.
        public Common_Output webapi_dbres_fill_full(DataSet ds, string url, bool useToken, string authHeader, string rootName, string tableName)
        {
            Common_Output output = new Common_Output();
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    if (useToken)
                    {
                        client.Headers[authHeader] = orion_token;
                    }
                    DataSet result = JsonConvert.DeserializeObject<DataSet>(client.DownloadString(DefaultSettings.WebApiURL + url));
                    DataTable table = result.Tables[rootName];
                    if (table == null)
                    {
                        output.msg = url + ": no " + rootName;
                        return output;
                    }
                    result.Tables.Remove(table);
                    table.TableName = tableName;
                    if (ds.Tables.Contains(tableName))
                    {
                        ds.Tables.Remove(tableName);
                    }
                    ds.Tables.Add(table);
                }
                output.is_succeeded = true;
            }
            catch (Exception ex)
            {
                output.msg = ex.Message;
            }
            return output;
        }
    }
}
