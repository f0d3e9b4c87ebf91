// PluginInterface: FormPlugin's nested types: the common result object, the home-message kinds,
// the shared database access (DBRes) and the program settings (DefaultSettings, kept in
// settings.ini beside the program as key=value lines).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace PluginInterface
{
    public partial class FormPlugin
    {
        public class Common_Output
        {
            public bool is_succeeded;

            public string msg = string.Empty;

            public object object_result;

            public bool bool_result;

            // SqlException.Number of a failed connection or query, 0 otherwise.
            public int status_code;
        }

        public enum HomeMessageType
        {
            Error,
            Warning,
            Information,
            Text,
            Log,
            LongMessage,
            Zar,
            Broadcast,
            RedMessage,
            BlueMessage
        }

        public static class DBRes
        {
            // The program-wide connection, opened by the activation splash or the sign-in.
            public static SqlConnection conn;

            public static bool Fill(DataSet ds, string sql, string tableName)
            {
                return fillQuery12(ds, sql, tableName, conn, null, null, CommandTypeOf(sql));
            }

            // flag: its meaning is unknown; every caller passes false.
            public static bool Fill(DataSet ds, string sql, string tableName, CommandType commandType, bool flag, SqlConnection connection, SqlTransaction transaction)
            {
                return fillQuery12(ds, sql, tableName, connection, null, transaction, commandType);
            }
        }

        public static class DefaultSettings
        {
            public enum POSAPI_VERSION
            {
                version_2,
                version_3
            }

            public static int active_warehouse_id;
            public static int auto_sync_VAT_time;
            public static int barimt_print_count;
            public static int BarimtMarginLeft;
            public static int BarimtMarginRight;
            public static int PrinterPaperWidth;
            public static int suulgats_id;
            public static int update_interval;
            public static string printer_name = string.Empty;
            public static string ExportImport_Folder = string.Empty;
            public static string UpdateURL = string.Empty;
            // Base address of the product's web API (banner, manuals, connection check).
            public static string WebApiURL = string.Empty;
            // Addresses of the outside services: the e-receipt PosAPI, the e-prescription register
            // and the card terminal.
            public static string posapi_url = string.Empty;
            public static string emd_url = string.Empty;
            public static string epos_url = string.Empty;
            public static string nd_username = string.Empty;
            public static string nd_password = string.Empty;
            public static string posapi_id = string.Empty;
            public static string posapi_regno = string.Empty;
            public static string posapi_branchNo = string.Empty;
            public static POSAPI_VERSION posapi_Version;
            public static bool HasJor;
            public static bool is_do_export_import;
            public static bool is_enable_VAT;
            public static bool is_OF_DB;
            public static bool is_only_import_price_from_0;
            public static bool is_refresh_home_auto;
            public static bool is_show_reclampanel;
            public static bool is_use_sale_price_unit;
            public static bool IsAutoLoadUldegdel;
            public static bool IsCalcMinus;
            public static bool IsEPosConnected;
            public static bool IsPrintBarimt;
            public static bool IsStopQty;

            public static string FilePath
            {
                get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.ini"); }
            }

            // Loaded on first use; a missing file or an unknown key leaves the defaults above.
            static DefaultSettings()
            {
                if (!File.Exists(FilePath))
                {
                    return;
                }
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    int eq = line.IndexOf('=');
                    if (line.TrimStart().StartsWith("#") || eq <= 0)
                    {
                        continue;
                    }
                    FieldInfo field = typeof(DefaultSettings).GetField(line.Substring(0, eq).Trim(), BindingFlags.Public | BindingFlags.Static);
                    if (field == null)
                    {
                        continue;
                    }
                    string value = line.Substring(eq + 1).Trim();
                    try
                    {
                        if (field.FieldType.IsEnum)
                        {
                            field.SetValue(null, Enum.Parse(field.FieldType, value, true));
                        }
                        else
                        {
                            field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                        }
                    }
                    catch (Exception ex)
                    {
                        SetOrShowErrMsg("settings.ini: " + field.Name + ": " + ex.Message);
                    }
                }
            }

            public static void CreateOrSaveParamsFile()
            {
                StringBuilder sb = new StringBuilder("# Program settings (PluginInterface.FormPlugin.DefaultSettings), one key=value a line.\r\n");
                foreach (FieldInfo field in typeof(DefaultSettings).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    sb.AppendLine(field.Name + "=" + Convert.ToString(field.GetValue(null), CultureInfo.InvariantCulture));
                }
                try
                {
                    File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
                }
                catch (Exception ex)
                {
                    SetOrShowErrMsg(ex.Message);
                }
            }
        }
    }
}
