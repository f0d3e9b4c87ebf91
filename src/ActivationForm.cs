/*
 * Runs the startup connection and activation check as a borderless splash form. When shown, it
 * does its work either on a BackgroundWorker or inline: it restores a backed-up updater, may hand
 * control to the updater, reads the connection config, rewrites the server name, and makes up to
 * three connection attempts across fallback servers. The completion handler then either asks for a
 * password after a connection failure, or matches the machine's disk serial against the activation
 * table and offers ActivationForm2 when the activation has ended or is missing. The steps share
 * state through conn_failed, db_not_right, need_to_start_aupdate, passwordAccepted, activate_ok
 * and static FormPlugin members, and DialogResult becomes OK only when the program may continue.
 */
using DevExpress.XtraEditors;
using PluginInterface;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The static FormPlugin members this form writes (com_hdd_id, com_server, is_db_online,
/// activation_id, activation_end_date_encoded, DBRes.conn) are how its results reach the rest of
/// the program after the dialog closes.
/// </summary>
public sealed class ActivationForm : FormPlugin
{
    #region ---Structure---

    /// <summary>
    /// Set when no usable connection was made; together with passwordAccepted it decides whether
    /// the completion handler stops before the activation check.
    /// </summary>
    bool conn_failed;
    /// <summary>
    /// Set by DeleteOldDirecttoriesAndRunClient once the updater process has been started; both
    /// DoWork and the completion handler then return at once, so DialogResult is never set to OK.
    /// </summary>
    bool need_to_start_aupdate;
    /// <summary>
    /// true when the password was accepted after a connection error
    /// </summary>
    public bool passwordAccepted;
    /// <summary>
    /// Raised together with conn_failed on every connection failure path; it makes the completion
    /// handler offer the password prompt.
    /// </summary>
    bool db_not_right;
    // The encrypted init arguments of the disk-serial library (HDDPhysic.dll); their values are not in the repository.
    string arg1 = string.Empty;
    /// <summary>
    /// Second argument of the native init call; like arg1 it is passed through DecryptString first,
    /// so it must hold Base64 text made by EncryptString.
    /// </summary>
    string activationkey = string.Empty;
    /// <summary>
    /// 0-Ok
    /// 1-Activation end date passed
    /// 2-Database date select error
    /// 5-No drive id
    /// 6-Error reading activation
    /// 7-Activation not found
    /// 8-Bad end date
    /// </summary>
    int activate_ok;
    System.ComponentModel.IContainer components;
    /// <summary>
    /// Runs DoWork off the UI thread on a normal start; handlers are wired in InitializeComponent.
    /// </summary>
    BackgroundWorker backgroundWorkerConn;

    DevExpress.XtraEditors.LabelControl lblLoading;
    DevExpress.XtraEditors.SimpleButton btnCancel;
    DevExpress.XtraEditors.PictureEdit btnExit;
    /// <summary>
    /// One DataSet is shared: DeleteOldDirecttoriesAndRunClient loads the XML table into it, and
    /// CheckActivation adds the HostList and DatabaseDate tables to it.
    /// </summary>
    DataSet myDataset = new DataSet();
    #endregion







    #region -----Construstor-----
    public ActivationForm()
    {
        InitializeComponent();
    }
    #endregion







    #region +++++Nuget+++++

    #region ........EncryptString........
    /// <summary>
    /// Encrypts the UTF-32 bytes of the text with TripleDES and returns Base64; DecryptString
    /// reverses it, so both must derive the key from the same input string in the same way, or
    /// stored values stop decrypting.
    /// </summary>
    private string EncryptString(string ContentToBeElegant)
    {
        Byte[] bytes;

        Byte[] bytesBuff = UTF32Encoding.UTF32.GetBytes(ContentToBeElegant);
        string randStr = ReadNumberPlacesToTheLeft("21597&25544/*19587#19579!");  // salt
        MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();
        // MD5 gives 16 bytes, which TripleDES takes as a two-part key.
        bytes = crypto.ComputeHash(UTF32Encoding.UTF32.GetBytes(randStr));
        crypto.Clear();
        // ISO10126 padding fills with random bytes, so the same text can encrypt to different
        // Base64 each time; stored values must be decrypted and then compared, never compared as
        // ciphertext.
        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider()
        {
            Key = bytes,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.ISO10126
        };
        ICryptoTransform transform = tdes.CreateEncryptor();
        Byte[] encryptedBytes = transform.TransformFinalBlock(bytesBuff, 0, bytesBuff.Length);
        tdes.Clear();
        return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
    }
    #endregion

    #region ........DecryptString........
    private string DecryptString(string ContentToBeElegant)
    {
        Byte[] bytes;

        // Input that is not Base64 throws FormatException here; CheckActivation relies on the
        // throw to detect a bad end date.
        Byte[] bytesBuff = Convert.FromBase64String(ContentToBeElegant);
        string randStr = ReadNumberPlacesToTheLeft("21597&25544/*19587#19579!");  // salt
        MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();
        bytes = crypto.ComputeHash(UTF32Encoding.UTF32.GetBytes(randStr));
        crypto.Clear();
        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider()
        {
            Key = bytes,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.ISO10126
        };
        ICryptoTransform transform = tdes.CreateDecryptor();
        Byte[] decryptedBytes = transform.TransformFinalBlock(bytesBuff, 0, bytesBuff.Length);
        tdes.Clear();
        // Read back as UTF-32 to match the encoding used in EncryptString.
        return UTF32Encoding.UTF32.GetString(decryptedBytes);
    }
    #endregion

    #region ........ReadNumberPlacesToTheRight........
    /// <summary>
    /// Subtracts 2*(i+1) from each character code, the inverse of ReadNumberPlacesToTheLeft: "cf"
    /// gives 'c'-2 = 'a' and 'f'-4 = 'b', so "ab".
    /// </summary>
    string ReadNumberPlacesToTheRight(string str)
    {
        string low_end = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            low_end = low_end + char.ConvertFromUtf32(str[i] - (i + 1) * 2);
        }

        return low_end;
    }
    #endregion

    #region ........ReadNumberPlacesToTheLeft........
    /// <summary>
    /// Adds 2*(i+1) to each character code: "ab" gives 'a'+2 = 'c' and 'b'+4 = 'f', so "cf". The
    /// result is the text whose MD5 becomes the cipher key.
    /// </summary>
    string ReadNumberPlacesToTheLeft(string str)
    {
        string low_end = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            low_end = low_end + char.ConvertFromUtf32(str[i] + (i + 1) * 2);
        }

        return low_end;
    }
    #endregion

    #region ::::::::ReadPhysicalDiskSerial::::::::
    /// <summary>
    /// Asks the native library for the serial only after its init call returns nonzero; any other
    /// outcome yields an empty string, which makes CheckActivation fall back to WMI.
    /// </summary>
    private string ReadPhysicalDiskSerial()
    {
        if (DecodePhysicalDiskActivate(DecryptString(arg1), DecryptString(activationkey)) != 0)
        {
            StringBuilder serialNumber = new StringBuilder(1024);
            // The library reports success with a positive return and writes the text into the
            // 1024-character buffer.
            if (GetPhysicInfo(Convert.ToInt32("1"), 0, serialNumber) > 0)
            {
                return serialNumber.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        return string.Empty;
    }
    #endregion

    #region ::::::::ReadWmiDiskSerial::::::::
    /// <summary>
    /// Scans every Win32_DiskDrive and returns the SerialNumber of the drive with Index 0. A WMI
    /// error, or a null SerialNumber that makes ToString throw, is shown on the label and yields an
    /// empty string.
    /// </summary>
    private string ReadWmiDiskSerial()
    {
        try
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            foreach (ManagementObject wmI in searcher.Get())
            {
                if (Convert.ToInt32(wmI.GetPropertyValue("Index")) == 0)
                {
                    return wmI.GetPropertyValue("SerialNumber").ToString();
                }
            }
        }
        catch (Exception e)
        {
            FormPlugin.SetOrShowErrMsg("Error: " + e.Message);
        }

        return string.Empty;
    }
    #endregion

    #region ::::::::CheckActivation::::::::
    /// <summary>
    /// Finds the disk id, loads the activation table and the database clock, and looks for a row
    /// whose decrypted rvh equals the id. It returns true only for a matching row with at least one
    /// whole day left, and otherwise leaves the reason in activate_ok.
    /// </summary>
    private bool CheckActivation(SqlConnection conn)
    {
        #region ::::::Read hdd id::::::
        // The native reader is tried first; WMI is used only if it gives nothing.
        FormPlugin.com_hdd_id = ReadPhysicalDiskSerial();
        if (FormPlugin.com_hdd_id.ToString() == string.Empty)
        {
            FormPlugin.com_hdd_id = ReadWmiDiskSerial();
        }

        if (FormPlugin.com_hdd_id.ToString() == string.Empty)
        {
            activate_ok = 5;
            return false;
        }

        // The id is doubled up to twice, so short ids reach eight characters: "abc" becomes
        // "abcabc" (6) and then "abcabcabcabc" (12). A one-character id still ends at only four.
        if (FormPlugin.com_hdd_id.ToString().Length < 8)
        {
            FormPlugin.com_hdd_id = FormPlugin.com_hdd_id.ToString() + FormPlugin.com_hdd_id.ToString();
        }

        if (FormPlugin.com_hdd_id.ToString().Length < 8)
        {
            FormPlugin.com_hdd_id = FormPlugin.com_hdd_id.ToString() + FormPlugin.com_hdd_id.ToString();
        }

        activate_ok = 0;
        #endregion

        const string host_list_tbl = "HostList";
        // The whole table is read because rvh values are encrypted with random padding and can be
        // matched only after decryption in memory.
        SqlDataAdapter conn_adapter = new SqlDataAdapter("SELECT * FROM tClientActivationHistory", conn);
        try
        {
            conn_adapter.Fill(myDataset, host_list_tbl);
        }
        catch (SqlException sqlxsqlxsqlx)
        {
            ShowMessage("Failed to read core host list-ээс - DataChecker-т - *** " + sqlxsqlxsqlx.Message);
            activate_ok = 6;
            return false;
        }

        if (myDataset.Tables[host_list_tbl].Rows.Count == 0)
        {
            activate_ok = 7;
            return false;
        }

        // The same adapter is reused to read the server's current time into its own table.
        conn_adapter.SelectCommand.CommandText = "SELECT GETDATE() end_date";
        try
        {
            conn_adapter.Fill(myDataset, "DatabaseDate");
        }
        catch (SqlException exc)
        {
            ShowMessage("- ClientTableLoader.cs - SELECT GETDATE() end_date - query гүйцэтгэ// {0}" + exc.Message);
            activate_ok = 2;
            return false;
        }
        conn_adapter.Dispose();
        DateTime db_now_date;

        // A missing table, no rows, or a null or DBNull value are all treated as code 2.
        if (myDataset.Tables["DatabaseDate"] != null &&
            myDataset.Tables["DatabaseDate"].Rows.Count > 0 &&
            myDataset.Tables["DatabaseDate"].Rows[0]["end_date"] != null &&
            myDataset.Tables["DatabaseDate"].Rows[0]["end_date"] != DBNull.Value)
        {
            db_now_date = Convert.ToDateTime(myDataset.Tables["DatabaseDate"].Rows[0]["end_date"]);
        }
        else
        {
            activate_ok = 2;
            ShowMessage("./,(0+1Х6Ү#XЕ$БϴХНУН;*2КҮҮ,NY'Ҳ5ţNǙңđ*1ןϴѨNҷ0ӄ*(ղԩҔͯԎӄͮ+էҨϴ*Ոɶ̈́ѨНDUƷâĚ͚ј̴Ƞ̵ţĿ҅˾ĖsĹֹӍwƦǋˑӴׯҠӤժƠ|Ӵ̵ϋß#QղӌӰбӸԑѲ̱̟ƠӮɗؖѼʮ̴ЧԼǰӗҲޞnķɦğĤƢ̋ʲþľ");
            return false;
        }

        bool mm_cmp_res0 = false;
        // -1 marks "no row matched"; the check after the loop relies on it.
        FormPlugin.activation_id = -1;
        foreach (DataRow cur_host in myDataset.Tables[host_list_tbl].Rows)
        {
            // Only the first matching row is used; both branches below break out of the loop.
            if (DecryptString(cur_host["rvh"].ToString()) == FormPlugin.com_hdd_id.ToString())
            {
                FormPlugin.activation_id = Convert.ToInt32(cur_host["id"]);
                FormPlugin.activation_end_date_encoded = cur_host["end_date"].ToString();
                DateTime end_date;
                try
                {
                    // A stored end date that does not decrypt or parse to a DateTime gives code 8.
                    end_date = Convert.ToDateTime(DecryptString(FormPlugin.activation_end_date_encoded));
                }
                catch
                {
                    activate_ok = 8;
                    ShowMessage("- ClientTableLoader.cs - " + "активацийн төгсгөлийн огноо буруу байна! - tClientActivation.id=" + FormPlugin.activation_id.ToString());
                    return false;
                }

                // The later of the local clock and the database clock is used, so moving back only
                // one of them does not lengthen the activation.
                if (DateTime.Now > db_now_date)
                    db_now_date = DateTime.Now;

                TimeSpan db_aupdate_calc_date = end_date - db_now_date;
                // Days counts whole days only: 10 days and 5 hours left gives 10 (valid, with a
                // warning since it is at most 14), while 12 hours left gives 0 and is treated as
                // ended (code 1).
                if (db_aupdate_calc_date.Days > 0)
                {
                    if (db_aupdate_calc_date.Days <= 14)
                    {
                        MessageBox.Show(this, "ЭМХС хэрэглээний өдөр " + db_aupdate_calc_date.Days.ToString() + " хоночихлоо.", "<*+())*//*)++*.7&220€&20-23*ղԠнҠнät", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    activate_ok = 0;
                    mm_cmp_res0 = true;
                    break;
                }
                else
                {
                    activate_ok = 1;
                    ShowMessage("- ClientTableLoader.cs - Config.INI файл дахь tClientActivation.id=" + cur_host["id"].ToString());
                    mm_cmp_res0 = false;
                    break;
                }
            }
        }

        // A matched row returns its verdict; no match, even with rows present, is code 7.
        if (FormPlugin.activation_id > -1)
        {
            return mm_cmp_res0;
        }

        activate_ok = 7;
        return false;
    }
    #endregion

    #region ::::::::Form1_Load::::::::
    void Form1_Load(object sender, EventArgs e)
    {
        // Both images come from the shared resource manager when the form loads.
        BackgroundImage = (Image)PluginInterface._static.rm.GetObject("mm_back");
        btnExit.Image = (Image)PluginInterface._static.rm.GetObject("exit_image");
    }
    #endregion

    #region ::::::::Form1_Shown::::::::
    void Form1_Shown(object sender, EventArgs e)
    {
        lblLoading.Text = string.Empty;

        // Once the program is already loaded, the work runs inline on the UI thread with null
        // arguments, which is why the completion handler checks e for null before use.
        if (!RENVERA.Program.IsLoaded)
        {
            backgroundWorkerConn.RunWorkerAsync();
        }
        else
        {
            backgroundWorkerConn_DoWork(null, null);
            backgroundWorkerConn_RunWorkerCompleted(null, null);
        }
    }
    #endregion

    #region ::::::::backgroundWorkerConn_DoWork::::::::
    /// <summary>
    /// Prepares and opens the database connection. Its only outputs are Conn, the FormPlugin
    /// statics and the flag fields, which the completion handler reads afterwards.
    /// </summary>
    void backgroundWorkerConn_DoWork(object sender, DoWorkEventArgs e)
    {
        Thread.Sleep(500);
        #region ::::::Restore UpdateClient.exe from backup::::::
        // A leftover backup replaces UpdateClient.exe and is then deleted; a copy failure is shown
        // on the label and startup carries on.
        if (File.Exists(Application.StartupPath + "\\updateclient.bak"))
        {
            try
            {
                if (File.Exists(Application.StartupPath + "\\UpdateClient.exe"))
                {
                    File.Delete(Application.StartupPath + "\\UpdateClient.exe");
                }
                File.Copy(Application.StartupPath + "\\updateclient.bak", Application.StartupPath + "\\UpdateClient.exe", true);
                File.Delete(Application.StartupPath + "\\updateclient.bak");
            }
            catch (IOException exception)
            {
                ShowMessage("Failed to copy UpdateClient.exe - " + exception.Message);
            }
        }
        #endregion
        // May start the updater; in that case nothing else is done here.
        DeleteOldDirecttoriesAndRunClient();
        if (need_to_start_aupdate)
        {
            return;
        }

        ShowMessage("lover sum fajl iig unshiij bn - hp - ClientTableLoader.cs");

        // The config holds connection-string pairs separated by ';' and read as key=value; the
        // file name comes from StringTable.
        string config_file_cont = System.IO.File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + StringTable.sj(137658752));
        string[] config_pars = config_file_cont.Split(new char[] { ';' });
        string db_name = string.Empty;
        string config_com_server = string.Empty;

        foreach (string cur_conf_par in config_pars)
        {
            // Only the text between the first and second '=' is used, so
            // "Server=host\inst;Database=db" gives server "host\inst" and db_name "db".
            string[] conf_par_sides = cur_conf_par.Split(new char[] { '=' });
            if (conf_par_sides.Length > 1)
            {
                if (conf_par_sides[0].ToLower().Trim() == "server" ||
                    conf_par_sides[0].ToLower().Trim() == "data source")
                {
                    FormPlugin.com_server = config_com_server = conf_par_sides[1].Trim();
                    // These server names mark the database as online; "core_online" is also mapped
                    // to "berservir".
                    if (FormPlugin.com_server.ToString().Trim() == "core_online" ||
                        FormPlugin.com_server.ToString().Trim().Contains("berservir") ||
                        FormPlugin.com_server.ToString().Trim() == "*$$@$,2ղӎӬӍ0ղԩнѬ0ղԏнүʄ-215ןҠяղאײӳнŗŒ" ||
                        FormPlugin.com_server.ToString().Trim() == "GƸӲˬѫԸϴ̯Ϯ͵Х")
                    {
                        FormPlugin.is_db_online = true;
                        if (FormPlugin.com_server.ToString().Trim() == "core_online")
                        {
                            FormPlugin.com_server = "berservir";
                        }
                    }
                }
            }

            if (conf_par_sides.Length > 1)
            {
                if (conf_par_sides[0].ToLower().Trim() == "database" ||
                    conf_par_sides[0].ToLower().Trim() == "initial catalog")
                {
                    db_name = conf_par_sides[1].Trim();
                }
            }
        }

        if (FormPlugin.com_server != DBNull.Value)
        {
            // The local machine's part of the server name is replaced by "お": a backslash
            // ("host\inst" gives "hostおinst"), else the computer name, else the local IP address.
            if (FormPlugin.com_server.ToString().Contains("\\"))
            {
                FormPlugin.com_server = FormPlugin.com_server.ToString().Replace("\\", "お");
            }
            else
            {
                string computer_name = SystemInformation.ComputerName.Trim();
                if (FormPlugin.com_server.ToString().Contains(computer_name))
                {
                    FormPlugin.com_server = FormPlugin.com_server.ToString().Replace(computer_name, "お");
                }
                else
                {
                    // Connecting a UDP socket sends nothing; it only makes the system pick the
                    // local interface, whose address is then read. Any failure leaves com_server
                    // as it is.
                    using (Socket socket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.IP))
                    {
                        try
                        {
                            socket.Connect("8.8.8.8", 65530);

                            string ipa = (socket.LocalEndPoint as System.Net.IPEndPoint).Address.ToString();
                            if (FormPlugin.com_server.ToString().Contains(ipa.Trim()))
                            {
                                FormPlugin.com_server = FormPlugin.com_server.ToString().Replace(ipa.Trim(), "お");
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        // Every later comparison with fixed server names expects this trimmed lowercase form.
        FormPlugin.com_server = FormPlugin.com_server.ToString().Trim().ToLower();

        string ucdbpass = ".";

        // Credentials are added only when the config has no user id of its own.
        if (!config_file_cont.Contains("uid=") && !config_file_cont.Contains("user id="))
        {
            string ucdbcon = string.Empty;
            if (!FormPlugin.is_db_online)
            {
                if (config_file_cont.Contains("data source="))
                {
                    // When both keys occur, the "server" check runs last and its value wins.
                    ucdbcon = "mm_500_ttt";
                }
                if (config_file_cont.Contains("server"))
                {
                    ucdbcon = "3s8R91$909f51$1591f-19f51$1591f-ОбоморАЙ";
                }

                config_file_cont = config_file_cont + "user id=" + DecryptString(ucdbcon);
            }
            else
            {
                // ucdbpass keeps the "." plus every db_name character outside the Cyrillic ranges
                // А–Я (1040–1071) and а–я (1072–1103): "Бdb1" gives ".db1".
                for (int i = 0; i < db_name.Length; i++)
                {
                    if (db_name[i] < 1040 || db_name[i] > 1071)
                    {
                        if (db_name[i] < 1072 || db_name[i] > 1103)
                        {
                            ucdbpass += db_name[i].ToString();
                        }
                    }
                }
                ucdbcon = StringTable.sj(137658442);
                // For an online database the connection string is rebuilt from fixed parts, the
                // rewritten server name, db_name, ucdbpass and a decrypted StringTable entry.
                config_file_cont = "љҶђҹҽԼԞӍӾӖӊԄӌӤ-ǔˀԄӌӤƲԋԋѧԦӛӊԯ̵Ԗϐ̵ԌӎƱԁѣԁԈӀԠӏӍưéҎીܿ٨ں۱-πа-؜־֦ITUiڊ-՚ɹ̡жע0лҤӦ0̕жѧƴӗʎ0ƭͧ.ئۜյٜٛ۴1Ө,ǕϘ՚ɹ̡жע0лҤ" + FormPlugin.com_server.ToString()
                     + "lǚП&—ןענыאՑôѕ5ҥҊފűӦͱӨտלӬӌʰс" + db_name + "м*Ēƅļλνάُĺ̊Mւӎɽց&՚ɹ̡жע0лҤǺӂӔǹ́̎͒0ԐͬꕫϰאӸҸҫԾнꈑ࿶6ჱ8ღ¾l7°¸%1·¿Ւþr" + ucdbpass + "Őнէǧϲ͍́ѠͺҙԎꚲܹ&՚ɹ̡жע0лҤ" + DecryptString(ucdbcon);
            }
        }

        bool force_using_old_db = false;

        string backup_com_server = FormPlugin.com_server.ToString();

        // At most three attempts; a retry happens only through a continue below, and the third
        // failure always reaches the failure block, because attempt < 2 no longer holds.
        for (int attempt = 0; attempt < 3; attempt++)
        {
            Common_Output conn_result = ConnectToInnerDB(config_file_cont, string.Empty);

            if (conn_result.is_succeeded)
            {
                Conn = (SqlConnection)conn_result.object_result;
                FormPlugin.DBRes.conn = Conn;
                ShowMessage("");
                // When a fallback server connected, the original server value in the config file
                // is replaced by it so the next start uses it directly; a save error is logged
                // through the new connection.
                if (force_using_old_db && backup_com_server != FormPlugin.com_server.ToString())
                {
                    #region ::::::::backup_com_server != FormPlugin.com_server.ToString()::::::::
                    try
                    {
                        string saved_config = System.IO.File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + StringTable.sj(137658752));

                        saved_config = saved_config.Replace(config_com_server, FormPlugin.com_server.ToString());
                        System.IO.File.WriteAllText(Path.GetDirectoryName(Application.ExecutablePath) + StringTable.sj(137658752), saved_config);
                    }
                    catch (Exception exc_save)
                    {
                        SaveCoreErrLog("[3٭४٭२५(*ЁҹԑԺԯԠӒԞӪӌӤԕŵҽԸҽԲϴԦƜ* " + exc_save.Message, Conn);
                    }
                    #endregion
                }

                force_using_old_db = false;
                break;
            }
            else
            {
                // Fallback servers are tried only for an online database and only while attempts
                // remain.
                if (attempt < 2 && FormPlugin.is_db_online)
                {
                    if (conn_result.status_code == 4060 ||
                        conn_result.status_code == 18456)
                    {
                        #region ::::::::conn_result.status_code == 4060 || conn_result.status_code == 18456::::::::
                        bool server_name_exists = true;

                        // For status 18456 a second connection with other credentials checks
                        // whether the named database exists; if that check cannot run, it counts
                        // as a failed connection.
                        if (conn_result.status_code == 18456)
                        {
                            #region :::Login failed for user
                            SqlConnection DBCheckConn = new SqlConnection(config_file_cont.Replace("user id=" + db_name + ";password=", "љҶђҹҽԼԞӍӾӖӊԄӌӤ-ǔˀԄӌӤƲԋԋѧԦӛӊԯ̵Ԗϐ̵ԌӎƱԁѣԁԈӀԠӏӍưéҎીܿ٨ں۱-Ҥԇ780ԃ،").Replace("user id=" + ucdbpass + ";password=", "љҶђҹҽԼԞӍӾӖӊԄӌӤ-ǔˀԄӌӤƲԋԋѧԦӛӊԯ̵Ԗϐ̵ԌӎƱԁѣԁԈӀԠӏӍưéҎીܿ٨ں۱-1=")
        );
                            try
                            {
                                DBCheckConn.Open();
                            }
                            catch (Exception exA)
                            {
                                conn_failed = true;
                                ShowMessage("core: " + FormPlugin.com_server.ToString() + " классд холбогдоход алдаа гарлаа! DB нэр бүртгэлгүй байж болох юм! - Error: " + exA.Message);
                                db_not_right = true;
                                break;
                            }
                            // The command text comes from StringTable and takes db_name as its one
                            // parameter; a null or DBNull result means the database was not found.
                            SqlCommand DBCheckComm = new SqlCommand(StringTable.sj(137659700), DBCheckConn);
                            DBCheckComm.Parameters.Add("خө&ӵӓõɀԡҍąo", SqlDbType.NVarChar, 50).Value = db_name;
                            object db_exists = DBNull.Value;
                            try
                            {
                                db_exists = DBCheckComm.ExecuteScalar();
                            }
                            catch (Exception exB)
                            {
                                conn_failed = true;
                                ShowMessage("core: " + FormPlugin.com_server.ToString() + " классд холбогдоход алдаа гарлаа! DB нэр бүртгэлгүй байж болох юм! - Error: " + exB.Message);
                                db_not_right = true;
                                break;
                            }
                            finally
                            {
                                DBCheckComm.Dispose();
                                DBCheckConn.Close();
                            }
                            if (db_exists == null || db_exists == DBNull.Value)
                            {
                                server_name_exists = false;
                            }
                            #endregion
                        }

                        // Status 4060, or a database missing on this server, switches between two
                        // fixed servers and retries.
                        if (conn_result.status_code == 4060 || !server_name_exists)
                        {
                            string old_com_server = FormPlugin.com_server.ToString();
                            if (old_com_server == "berservir" ||
                                old_com_server == "*$$@$,2ղӎӬӍ0ղԩнѬ0ղԏнүʄ-215ןҠяղאײӳнŗŒ" ||
                                old_com_server == "GƸӲˬѫԸϴ̯Ϯ͵Х" ||
                                old_com_server == "ƜӲ˭ϯ")
                            {
                                FormPlugin.com_server = "\"Ůϴη̦ӝӮնѤҞԦՕNY'Ҳ5ťƜԘ";
                            }
                            else
                            {
                                FormPlugin.com_server = "berservir";
                            }

                            // Only text of the exact form "server=<old>;" is rewritten, so a
                            // config that names the server with another key or spacing keeps the
                            // old name for the retry.
                            config_file_cont = config_file_cont.Replace("server=" + old_com_server + ";", "server=" + FormPlugin.com_server.ToString() + ";");
                            force_using_old_db = true;
                            continue;
                        }
                        #endregion
                    }
                    else
                    {
                        // Other failures walk a fixed chain of server names, each step replacing
                        // the old name wherever it occurs in the connection string; a name outside
                        // the chain goes straight to the failure block.
                        if (FormPlugin.com_server.ToString() == "ƜӲ˭ϯ")
                        {
                            FormPlugin.com_server = "berservir";
                            config_file_cont = config_file_cont.Replace("ƜӲ˭ϯ", FormPlugin.com_server.ToString());
                            continue;
                        }

                        if (FormPlugin.com_server.ToString() == "berservir")
                        {
                            FormPlugin.com_server = "*$$@$,2ղӎӬӍ0ղԩнѬ0ղԏнүʄ-215ןҠяղאײӳнŗŒ";
                            config_file_cont = config_file_cont.Replace("berservir", FormPlugin.com_server.ToString());
                            continue;
                        }

                        if (FormPlugin.com_server.ToString() == "\"Ůϴη̦ӝӮնѤҞԦՕNY'Ҳ5ťƜԘ")
                        {
                            FormPlugin.com_server = "GƸӲˬѫԸϴ̯Ϯ͵Х";
                            config_file_cont = config_file_cont.Replace("\"Ůϴη̦ӝӮնѤҞԦՕNY'Ҳ5ťƜԘ", FormPlugin.com_server.ToString());
                            continue;
                        }
                    }
                }

                // Any failure not retried above ends the loop with both failure flags set.
                conn_failed = true;
                ShowMessage(conn_result.status_code.ToString() + " кодтой алдаа: " + conn_result.msg);
                db_not_right = true;
                break;
            }
        }
    }
    #endregion

    #region ::::::::backgroundWorkerConn_RunWorkerCompleted::::::::
    /// <summary>
    /// Runs on the UI thread after DoWork, or is called directly with null. It decides between the
    /// password prompt, the activation check and ActivationForm2, and sets DialogResult to OK only
    /// when startup may go on.
    /// </summary>
    void backgroundWorkerConn_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // A connection step that threw (such as an unreadable config file) is a failed connection.
        if (e != null && e.Error != null)
        {
            conn_failed = true;
            ShowMessage(e.Error.Message);
            db_not_right = true;
        }

        // After a connection failure the user may confirm and enter a password; declining or
        // cancelling returns without DialogResult OK.
        if (db_not_right)
        {
            if (MessageBox.Show(this, "NҎԹҴǝԍeԭՁԈ̡жע0лҤǜˡνάُĆˈӕǻϿҊÿҍοӪԶņĔʽńøɳӨ҃ԢюۧڜʬoôԥîԉӺכŀӨǠëǍńƚȃã,ū", "lǚП&—ןענыאՑôѕ5ҥҊފű", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            FPasswordPromt passw_form = new FPasswordPromt();
            passw_form.Owner = this;
            if (passw_form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                passw_form.Dispose();
                conn_failed = true;
                return;
            }

            passw_form.Dispose();

            // An accepted password skips the activation check below, even though no connection was
            // made.
            passwordAccepted = true;
            ShowMessage("ş@$11ĂܕԂÿНƜ?ղԩнѬ0ėıқ");
        }

        if (need_to_start_aupdate)
        {
            return;
        }

        if (conn_failed && !passwordAccepted)
        {
            return;
        }

        // CheckActivation runs only with a connection and no password override; on failure the
        // reason code picks the path.
        if (!passwordAccepted && !CheckActivation(Conn))
        {
            // Codes 1 (ended) and 7 (not found) ask the user and, if confirmed, open
            // ActivationForm2; any other positive code is shown and stops startup.
            switch (activate_ok)
            {
                case 1:
                    ShowMessage(">Ϧ(ғЖűּٓÆνάُŵČ̆Ք-215ןҠÆӈņǽѩіՈܐԊꔻॡਬӬक");
                    if (MessageBox.Show(this, "ӉǨņǽѩіՈܐԊꔻॡਬӬँ6Ӊ!̙A7602ťƜԘǯƘӲ˭ϯÆӈф؜Ѳßњ5ī", ":~ġ<öΰΤͦγ͚ͧհϺ&BI", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }
                    break;
                case 7:
                    ShowMessage("?ģܢԕԡľӶԳc͡Ξϱ̮ЗŞŎƠ");
                    if (MessageBox.Show(this, "Иҟ«Őϴխҍ݆ћ˾ϫήѼʮ̴ЧԼǰӗҲԄԛԫнƞƒÉҠˬԪƦɄǉũ˩īĘZԧ5ԸҶнĿҨ\\ӬÓՐͅԭќӽᮥᚢɜჽᲣ͢Ʒðʸֶ]* ", ":~ġ<öΰΤͦγ͚ͧհϺ&BI", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }
                    break;
                default:
                    if (activate_ok > 0)
                    {
                        ShowMessage("-дkĀƸԳӄ& psø˔#8अखिԜ̙A7602ԼԞĉ&#؝ѯغ،ōҎԡό1" + activate_ok.ToString());
                        return;
                    }
                    break;
            }

            // ActivationForm2 gets the open connection and captions that depend on the code;
            // closing it with anything but OK stops startup.
            ActivationForm2 db_chooser = new ActivationForm2();
            db_chooser.Owner = this;
            if (activate_ok == 1)
            {
                db_chooser.Text = "аƘÛ|ǡӡӬЉфл̤Ѵީ";
                db_chooser.CodeHintLabel.Text = "аƘÛ|ǡӡӬЉфл̤Ѵީ";
                db_chooser.headerInfoLabel.Text = "аƘÛ|ǡӡӬЉфл̤Ѵީ";
            }

            if (activate_ok == 7)
            {
                db_chooser.Text = "ɠЖ԰ардԸƔǤ³тхѦɪ";
                db_chooser.CodeHintLabel.Text = "ț1ИԏԡōҎԡό1";
                db_chooser.headerInfoLabel.Text = "ț1ԥՄӜժӲIӲåռνōҎԡό1";
            }

            db_chooser.Conn = Conn;
            if (db_chooser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                db_chooser.Dispose();
                return;
            }
            db_chooser.Dispose();
        }
        // Reached after a valid activation, a password override or a completed ActivationForm2.
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }
    #endregion

    #region ::::::::ShowMessage::::::::
    void ShowMessage(string txt)
    {
        // DoWork runs on the worker's thread: the label is written on its own thread.
        if (lblLoading.InvokeRequired)
        {
            lblLoading.Invoke(new Action<string>(ShowMessage), txt);
            return;
        }
        // Lines accumulate in the label; Form1_Shown clears it before work starts.
        lblLoading.Text = lblLoading.Text + txt + Environment.NewLine;
    }
    #endregion

    #region ::::::::btnExit_Click::::::::
    /// <summary>
    /// Looks for the helper file in three places in order (system drive root, a fixed folder on
    /// that drive, a folder under the startup path), runs the first one found through
    /// FOpenThirdExe, and shows a message if none exists.
    /// </summary>
    void btnExit_Click(object sender, EventArgs e)
    {
        string file_path = string.Empty;

        string drive_letter = Path.GetPathRoot(Environment.SystemDirectory);
        bool sure_it_is_good = false;

        file_path = drive_letter + "NX7-i374.W51SysDiag.hcfg";
        if (File.Exists(file_path))
        {
            sure_it_is_good = true;
        }


        if (!sure_it_is_good)
        {
            file_path = drive_letter + "2+2FSTech\\Кран програмууд\\Сервис Манажер программ\\Сервис Манажер Програм\\NX7-i374.W51SysDiag.hcfg";
            if (File.Exists(file_path))
            {
                sure_it_is_good = true;
            }
        }

        if (!sure_it_is_good)
        {
            file_path = Application.StartupPath + "\\ДрайверПакетов\\NX7-i374.W51SysDiag.hcfg";
            if (File.Exists(file_path))
            {
                sure_it_is_good = true;
            }
        }

        if (!sure_it_is_good)
        {
            MessageBox.Show(this, "sԄӈь-ԀӞӒԯҵȫꀕԣԥԹӾԯӉӃԴ[\"\\ɈѐٻۦśรṣਐܾꁏښӍѩũʑǣвĲՏԕӶǀЗƚȹçȼ͆ԺǻżӳˬɞİąѫɎܲڴͦڲߞꑱ|еД֢ĺƝӪВ*ԥ\"ڪਛĳׄฆϧຨֆքŠˌܻ2ѡٳȱۥָۧף٠ȲԃಲЌО†֠ĵėͼԏԖգҦăܱ\"");
            return;
        }

        PluginForms.FOpenThirdExe frmCheck = new PluginForms.FOpenThirdExe();
        frmCheck.ThirdExePath = file_path;
        // Only the path under the startup folder contains this folder name, so only that copy is
        // looked up in the background.
        if (file_path.Contains("Драйвер"))
        {
            frmCheck.lookup_in_background = true;
        }
        // FOpenThirdExe is given the process name to watch as well as the file path.
        frmCheck.ThirdExeProcessName = "HCoreTrustedConfig";
        frmCheck.ShowDialog();
        frmCheck.Dispose();
    }
    #endregion

    #region ::::::::DeleteOldDirecttoriesAndRunClient::::::::
    /// <summary>
    /// Checks that every archive listed in the XML table has an unpacked folder under Files. If one
    /// is missing, the table and the whole Files folder are deleted and startup goes on; if all are
    /// present, the updater is started, downloaded first when absent, and need_to_start_aupdate is
    /// set.
    /// </summary>
    void DeleteOldDirecttoriesAndRunClient()
    {
        if (!File.Exists(Application.StartupPath + "\\DirsFilesResolveTbl.xml"))
        {
            return;
        }

        DirectoryInfo app_d = new DirectoryInfo(Application.StartupPath + "\\Files");

        try
        {
            // An XML file that cannot be read is ignored and startup goes on.
            myDataset.ReadXml(Application.StartupPath + "\\DirsFilesResolveTbl.xml", XmlReadMode.Auto);
        }
        catch
        {
            return;
        }


        if (!myDataset.Tables.Contains(")7(=-<()Y,&1,(5-@;"))
        {
            return;
        }

        foreach (DataRow cur_f_row in myDataset.Tables[")7(=-<()Y,&1,(5-@;"].Rows)
        {
            // The last four characters of the label are dropped to give the folder name:
            // "pack.zip" gives "pack". A label shorter than four characters makes Substring throw.
            string cur_arc_lbl = cur_f_row["archive_lbl"].ToString().Substring(0, cur_f_row["archive_lbl"].ToString().Length - 4);
            bool file_dir_exists = false;
            foreach (DirectoryInfo cur_d in app_d.GetDirectories())
            {
                if (Path.GetFileName(cur_d.FullName) == cur_arc_lbl)
                {
                    file_dir_exists = true;
                    break;
                }
            }

            // The first missing folder ends the check; both deletes are best-effort and errors are
            // ignored.
            if (!file_dir_exists)
            {
                try
                {
                    if (File.Exists(Application.StartupPath + "\\DirsFilesResolveTbl.xml"))
                    {
                        File.Delete(Application.StartupPath + "\\DirsFilesResolveTbl.xml");
                    }
                    app_d.Delete(true);
                }
                catch { }

                ShowMessage(cur_arc_lbl + ";-;postpone;-;IacceptShimString;--;M31");
                Thread.Sleep(1000);
                return;
            }
        }

        // The updater is started only when the table lists at least one archive.
        if (myDataset.Tables[")7(=-<()Y,&1,(5-@;"].Rows.Count > 0)
        {
            ShowMessage("lover sum fajl iig unshiij bn");

            if (File.Exists(Application.StartupPath + "\\UpdateClient.exe"))
            {
                Thread.Sleep(1000);
                Process.Start(new ProcessStartInfo()
                {
                    FileName = Application.StartupPath + "\\UpdateClient.exe"
                });
                need_to_start_aupdate = true;
                return;
            }
            else
            {
                // The updater is fetched only when it is absent; a failed download, or a file
                // still missing afterwards, is reported on the label and startup continues.
                if (FOnlineFileStaffs.webdata.downloadFromWeb("http://updates.example/filex-lib/filex_download/5961",
                        "UpdateClient.exe",
                        Application.StartupPath + "\\UpdateClient.exe").is_succeeded)
                {
                    if (File.Exists(Application.StartupPath + "\\UpdateClient.exe"))
                    {
                        Thread.Sleep(1000);
                        Process.Start(new ProcessStartInfo()
                        {
                            FileName = Application.StartupPath + "\\UpdateClient.exe"
                        });
                        need_to_start_aupdate = true;
                        return;
                    }
                    else
                    {
                        ShowMessage("?Ӹ balg'las þ- Int'êrn'êt-îî шалгана уу");
                    }
                }
                else
                {
                    ShowMessage("?Ӹ balg'las þ- Int'êrn'êt-îî шалгана уу");
                }
            }
        }
    }
    #endregion

    #region ::::::::SaveCoreErrLog::::::::
    /// <summary>
    /// Writes one error row through the given connection using a StringTable command: the
    /// description, the current local time, false and a DBNull integer. Only SqlException is caught
    /// and shown on the label.
    /// </summary>
    void SaveCoreErrLog(string err_desc, SqlConnection this_conn)
    {
        SqlCommand err_log_comm = new SqlCommand(StringTable.sj(137674600), this_conn);
        err_log_comm.Parameters.Add(";,.!A2=е$І0", SqlDbType.NVarChar, 1000).Value = err_desc;
        err_log_comm.Parameters.Add(StringTable.sj(137665110), SqlDbType.DateTime).Value = DateTime.Now;
        err_log_comm.Parameters.Add(StringTable.sj(137674435), SqlDbType.Bit).Value = false;
        err_log_comm.Parameters.Add("˓Ϋː̭", SqlDbType.Int).Value = DBNull.Value;
        try
        {
            err_log_comm.ExecuteNonQuery();
        }
        catch (SqlException exc_ins)
        {
            ShowMessage("îņĬļĔƚӄ؆ப൩र౨ʸ3Ӆޯۣҏ亳࿵Նේත௤ʸņϐɣ" + exc_ins.Message);
        }

        // The parameters are cleared before the command is disposed.
        err_log_comm.Parameters.Clear();
        err_log_comm.Dispose();
    }
    #endregion





    #region --ManageFormObject--

    #region ::Dispose::
    /// <summary>
    /// Disposes the designer container along with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region ::InitializeComponent::
    /// <summary>
    /// Creates the controls and wires the worker handlers and the Load and Shown events. btnCancel
    /// is the CancelButton with DialogResult.Cancel, so it or Esc closes the dialog with Cancel.
    /// </summary>
    void InitializeComponent()
    {
        this.backgroundWorkerConn = new System.ComponentModel.BackgroundWorker();
        this.lblLoading = new DevExpress.XtraEditors.LabelControl();
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
        this.btnExit = new DevExpress.XtraEditors.PictureEdit();
        ((System.ComponentModel.ISupportInitialize)(this.btnExit.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // backgroundWorkerConn
        // 
        this.backgroundWorkerConn.WorkerSupportsCancellation = true;
        this.backgroundWorkerConn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerConn_DoWork);
        this.backgroundWorkerConn.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerConn_RunWorkerCompleted);
        // 
        // lblLoading
        // 
        this.lblLoading.Appearance.ForeColor = System.Drawing.Color.White;
        this.lblLoading.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblLoading.Location = new System.Drawing.Point(37, 124);
        this.lblLoading.Name = "lblLoading";
        this.lblLoading.Size = new System.Drawing.Size(267, 13);
        this.lblLoading.TabIndex = 0;
        this.lblLoading.Text = ":-ӭ Тань туслах нөөцүүдийг  өгөгдлийн сантай холбож байна";
        // 
        // btnCancel
        // 
        this.btnCancel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(136)))), ((int)(((byte)(97)))));
        this.btnCancel.Appearance.BorderColor = System.Drawing.Color.White;
        this.btnCancel.Appearance.ForeColor = System.Drawing.Color.White;
        this.btnCancel.Appearance.Options.UseBackColor = true;
        this.btnCancel.Appearance.Options.UseBorderColor = true;
        this.btnCancel.Appearance.Options.UseForeColor = true;
        this.btnCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(552, 5);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(43, 18);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Text = "Гарах";
        // 
        // btnExit
        // 
        this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
        this.btnExit.Location = new System.Drawing.Point(37, 263);
        this.btnExit.Name = "btnExit";
        this.btnExit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.btnExit.Properties.Appearance.Options.UseBackColor = true;
        this.btnExit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.btnExit.Size = new System.Drawing.Size(105, 25);
        this.btnExit.TabIndex = 52;
        this.btnExit.ToolTip = "Solution Check Sample 12361861081581709125";
        this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
        // 
        // Form1
        // 
        this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(136)))), ((int)(((byte)(97)))));
        this.Appearance.Options.UseBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(600, 300);
        this.Controls.Add(this.btnExit);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.lblLoading);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "Form1";
        this.ShowIcon = false;
        this.ShowInTaskbar = true;
        this.Text = "Form1";
        this.Load += new System.EventHandler(this.Form1_Load);
        this.Shown += new System.EventHandler(this.Form1_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.btnExit.Properties)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion
    #endregion
    #endregion

    #region +++++Native+++++

    #region ---Import---
    /// <summary>
    /// Native init that must return nonzero before GetPhysicInfo is used; it receives the decrypted
    /// arg1 and activationkey.
    /// </summary>
    [DllImport("HDDPhysic.dll", EntryPoint = "Init")]
    static extern int DecodePhysicalDiskActivate(string v_str1, string v_str2);

    /// <summary>
    /// Fills the buffer with the requested information and returns a positive value on success;
    /// ReadPhysicalDiskSerial passes 1 and 0.
    /// </summary>
    [DllImport("HDDPhysic.dll", EntryPoint = "GetPhysicInfo")]
    static extern int GetPhysicInfo(int v_drive, int v_iType, StringBuilder v_szBufferInfo);
    #endregion
    #endregion
}
