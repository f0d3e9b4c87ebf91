/*
 * Runs the program's startup check. Form1_Shown starts backgroundWorker1_DoWork, which first tries
 * an update and then builds a SQL Server connection string from a config file beside the
 * executable and opens it through FormPlugin.ConnectToInnerDB.
 * backgroundWorker1_RunWorkerCompleted then either offers a password prompt, when the connection
 * failed, or runs ReadActivation against the m_activations table. ReadActivation compares a
 * hardware serial with each row's decoded hddid, and checks the decoded end date against the later
 * of the server and local clocks. The fields updater_started, exit_after_execute, first_call and
 * activation_error carry each step's outcome to the next.
 */
using System;
using System.Diagnostics;
using Ionic.Zip;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.IO.Compression;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Text;
using System.Security.Cryptography;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraPrinting;
using PluginInterface;
using System.Runtime.InteropServices;
using System.Management;
using System.Net.Sockets;
using System.Drawing;
using System.Reflection.Emit;
using FOnlineFileStaffs;
using ulang_Staffs;

/// <summary>
/// Sets its own DialogResult to OK only at the end of backgroundWorker1_RunWorkerCompleted; every
/// other path returns and leaves the form open.
/// </summary>
public sealed class ActivationForm : FormPlugin {
    /// <summary>
    /// Shared by UpdateProgramm, which reads the update manifest into it, and ReadActivation, which
    /// adds the "m_activations" and "dt" tables to the same set.
    /// </summary>
    private DataSet ds = new DataSet();
    /// <summary>
    /// Set together with first_call when the connection fails, and again when the password prompt
    /// is cancelled; the completion handler stops early if UserAuthenticated is still false.
    /// </summary>
    private bool exit_after_execute = false;
    /// <summary>
    /// Set once UpdateProgramm has launched the updater; DoWork and the completion handler both
    /// return at once when it is true, so no connection or activation check follows.
    /// </summary>
    private bool updater_started = false;
    /// <summary>
    /// Becomes true only when the password prompt returns OK, and then ReadActivation is skipped
    /// entirely.
    /// </summary>
    public bool UserAuthenticated = false;
    /// <summary>
    /// Marks a failed connection in DoWork, so the completion handler offers the password prompt.
    /// </summary>
    private bool first_call = false;
    /// <summary>
    /// ReadActivation result: 0 success, 1 expired, 2 no server time, 5 no hardware serial, 6
    /// activation table not readable, 7 no rows or no matching row, 8 end date not decodable. Codes
    /// 1 and 7 lead to ActivationForm2; other non-zero codes only log.
    /// </summary>
    private int activation_error = 0;
    /// <summary>
    /// Native Init entry of HDDPhysic; GetHDDNUmber treats any non-zero return as success.
    /// </summary>
    [DllImport("HDDPhysic", EntryPoint = "Init")]
    static extern int GetPhysicInfoDriveQuan(string AdminPassword, string LicenseKey);

    /// <summary>
    /// Fills Buffer for a drive index and info type; its text is used only when the return is
    /// positive.
    /// </summary>
    [DllImport("HDDPhysic", EntryPoint = "GetPhysicInfo")]
    static extern int GetPhysicInfo(int HDDid, int Type, StringBuilder Buffer);
    public ActivationForm() {
        InitializeComponent();
    }
    /// <summary>
    /// Encodes the text as UTF-32, encrypts it with TripleDES in ECB mode with ISO10126 padding,
    /// and returns Base64. The 16-byte MD5 hash of the UTF-32 key text is the TripleDES key, so
    /// DecodeData derives the same key from the same text.
    /// </summary>
    private string EncryptData(string data) {
        byte[] potentialSeedThatIsAtLeast8Chars;
        byte[] bytes2 = Encoding.UTF32.GetBytes(data);
        string key = DecodeCipherInv("ENCRYPTION_KEY_PLACEHOLDER");
        using (MD5CryptoServiceProvider serviceProvider = new MD5CryptoServiceProvider()) {
            potentialSeedThatIsAtLeast8Chars = serviceProvider.ComputeHash(Encoding.UTF32.GetBytes(key));
            serviceProvider.Clear();
        }
        TripleDESCryptoServiceProvider serviceProvider2 = new TripleDESCryptoServiceProvider();
        serviceProvider2.Key = potentialSeedThatIsAtLeast8Chars;
        serviceProvider2.Mode = CipherMode.ECB;
        serviceProvider2.Padding = PaddingMode.ISO10126;
        // ISO10126 fills the last block with random bytes plus the pad length, so the same input
        // can give different Base64 output while still decrypting to the same text.
        byte[] inArray = serviceProvider2.CreateEncryptor().TransformFinalBlock(bytes2, 0, bytes2.Length);
        serviceProvider2.Clear();
        return Convert.ToBase64String(inArray, 0, inArray.Length);
    }
    /// <summary>
    /// Reverses EncryptData: Base64 decode, TripleDES-ECB decrypt with the same MD5-derived key,
    /// then read as UTF-32. Bad Base64 throws FormatException, and a wrong key or damaged data
    /// throws CryptographicException.
    /// </summary>
    private string DecodeData(string data) {
        byte[] potentialSeedThatIsAtLeast8Chars;
        byte[] bytes2 = Convert.FromBase64String(data);
        string key = DecodeCipherInv("ENCRYPTION_KEY_PLACEHOLDER");
        using (MD5CryptoServiceProvider serviceProvider = new MD5CryptoServiceProvider()) {
            potentialSeedThatIsAtLeast8Chars = serviceProvider.ComputeHash(Encoding.UTF32.GetBytes(key));
            serviceProvider.Clear();
        }
        TripleDESCryptoServiceProvider serviceProvider2 = new TripleDESCryptoServiceProvider();
        serviceProvider2.Key = potentialSeedThatIsAtLeast8Chars;
        serviceProvider2.Mode = CipherMode.ECB;
        serviceProvider2.Padding = PaddingMode.ISO10126;
        byte[] bytes = serviceProvider2.CreateDecryptor().TransformFinalBlock(bytes2, 0, bytes2.Length);
        serviceProvider2.Clear();
        return Encoding.UTF32.GetString(bytes);
    }
    /// <summary>
    /// Shifts the character at zero-based position i down by 2*(i+1): "ce" becomes "aa", since 'c'
    /// drops by 2 and 'e' by 4. char.ConvertFromUtf32 throws ArgumentOutOfRangeException for a
    /// result below zero or in the surrogate range.
    /// </summary>
    private string DecodeCipher(string s) {
        string ret_val = string.Empty;
        for (int i = 0; i < s.Length; i++)
            ret_val += char.ConvertFromUtf32(((int)s[i]) - (i + 1) * 2);
        return ret_val;
    }
    /// <summary>
    /// Mirror of DecodeCipher that shifts each character up by 2*(i+1), so "aa" becomes "ce" and
    /// DecodeCipher(DecodeCipherInv(s)) returns s.
    /// </summary>
    private string DecodeCipherInv(string s) {
        string ret_val = string.Empty;
        for (int i = 0; i < s.Length; i++)
            ret_val += char.ConvertFromUtf32(((int)s[i]) + (i + 1) * 2);
        return ret_val;
    }
    /// <summary>
    /// Returns the drive text from the native library, or an empty string when Init returns 0 or
    /// GetPhysicInfo returns a non-positive value. Init receives arg1 and activationkey after each
    /// passes through DecodeData.
    /// </summary>
    private string GetHDDNUmber() {
        if (GetPhysicInfoDriveQuan(DecodeData(arg1), DecodeData(activationkey)) != 0) {
            // 1024-character buffer that the native call writes into.
            StringBuilder Buffer = new StringBuilder(1024);
            if (GetPhysicInfo(Int32.Parse("1.701c"), 0, Buffer) > 0) {
                return Buffer.ToString();
            }
            else {
                return string.Empty;
            }

        }
        else return string.Empty;
    }

    /// <summary>
    /// Queries WMI Win32_PhysicalMedia and returns the SerialNumber of the first medium whose
    /// SMARTCapable converts to 0; a null value also converts to 0. No match, or any exception
    /// reported through SetOrShowErrMsg, yields an empty string.
    /// </summary>
    private string LDPhysicalDrives() {
        ManagementObjectSearcher query = null;
        try {
            query = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            foreach (ManagementObject mdisk in query.Get()) {
                if (Convert.ToInt32(mdisk.GetPropertyValue("SMARTCapable")) == 0) {
                    return mdisk.GetPropertyValue("SerialNumber").ToString();
                };
            }
        }
        catch (Exception ex) {
            FormPlugin.SetOrShowErrMsg("error: searching PhysicalMedia hard drives" + ex.Message);
        }
        return string.Empty;
    }
    /// <summary>
    /// Decides whether this machine holds a current licence. It gets a hardware serial, loads all
    /// activation rows newest first, reads the server clock, and checks the first row whose decoded
    /// hddid equals the serial. It returns true only when that row's end date is at least one full
    /// day ahead; every failure leaves a code in activation_error.
    /// </summary>
    private bool ReadActivation(SqlConnection Conn) {
        // The native library is tried first and WMI second; com_hdd_id keeps whichever is
        // non-empty.
        FormPlugin.com_hdd_id = GetHDDNUmber();
        if (FormPlugin.com_hdd_id.ToString() == string.Empty) {
            FormPlugin.com_hdd_id = LDPhysicalDrives();
        }
        if (FormPlugin.com_hdd_id.ToString() == string.Empty) {
            activation_error = 5; return false;
        }

        // Short serials are doubled at most twice. "abc" becomes "abcabc" and then "abcabcabcabc",
        // while a 5-character serial stops at 10. Stored hddid values must match this padded form.
        if (FormPlugin.com_hdd_id.ToString().Length < 8) {
            FormPlugin.com_hdd_id = FormPlugin.com_hdd_id.ToString() + FormPlugin.com_hdd_id.ToString();
        }
        if (FormPlugin.com_hdd_id.ToString().Length < 8) {
            FormPlugin.com_hdd_id = FormPlugin.com_hdd_id.ToString() + FormPlugin.com_hdd_id.ToString();
        }
        activation_error = 0;
        SqlDataAdapter da = null;


        string activation_tablename = "m_activations";
        // Sorted by activation_id descending; because the loop stops at the first match, the
        // newest row for a serial decides.
        string activation_command = "SELECT activation_id, [hddid], [extend_date], [extend_date] from m_activations order by activation_id desc";
        da = new SqlDataAdapter(activation_command, Conn);
        DateTime currentDt;
        try {
            da.Fill(ds, activation_tablename);
        }
        catch (System.Data.SqlClient.SqlException ex) {
            addTextLine("failed opening activation tables: " + ex.Message);
            activation_error = 6;
            return false;
        }
        // An empty table gets code 7, the same as no matching row, so the completion handler
        // offers ActivationForm2 for both.
        if (ds.Tables[activation_tablename].Rows.Count == 0) { activation_error = 7; return false; }

        string dt_command = "select getdate()";

        // Reuses the adapter with a new command, filling a separate "dt" table with the server
        // time.
        da.SelectCommand.CommandText = dt_command;
        try {
            da.Fill(ds, "dt");
        }
        catch (System.Data.SqlClient.SqlException ex) {
            addTextLine("failed takeing current datetime: " + ex.Message);
            activation_error = 2;
            return false;
        }
        da.Dispose();

        // A missing table, no rows, or a null or DBNull value all give code 2.
        if (ds.Tables["dt"] != null && ds.Tables["dt"].Rows.Count > 0 && ds.Tables["dt"].Rows[0][0] != null && ds.Tables["dt"].Rows[0][0] != DBNull.Value) {
            currentDt = Convert.ToDateTime(ds.Tables["dt"].Rows[0][0]);

        }
        else {
            activation_error = 2;
            addTextLine("current datetime fetch error");
            return false;
        }
        bool ret_val = false;
        FormPlugin.activation_id = -1;
        foreach (DataRow row in ds.Tables[activation_tablename].Rows) {

            // Each stored hddid is decoded before comparison. A value that cannot be decoded
            // throws here, and the exception leaves the method because no handler surrounds this
            // call.
            if (DecodeData(row["hddid"].ToString()) == FormPlugin.com_hdd_id.ToString()) {
                FormPlugin.activation_id = Convert.ToInt32(row["activation_id"]);
                // The end date is kept on FormPlugin in its encoded form.
                FormPlugin.activation_end_date_encoded = row["extend_date"].ToString();
                DateTime lastLicenseDate;
                try {
                    lastLicenseDate = Convert.ToDateTime(DecodeData(FormPlugin.activation_end_date_encoded));
                }
                catch {
                    activation_error = 8;
                    addTextLine("unique activation id:" + FormPlugin.activation_id.ToString());
                    return false;
                }
                // Uses the later of local and server time, so setting either clock back cannot
                // lengthen the licence.
                if (DateTime.Now > currentDt) {
                    currentDt = DateTime.Now;
                }
                // TimeSpan.Days truncates. An end date 36 hours ahead gives 1 and passes; one 20
                // hours ahead gives 0 and counts as expired, code 1.
                TimeSpan ts = lastLicenseDate - currentDt;
                if (ts.Days > 0) {
                    // With 1 to 14 days left, a reminder showing the day count appears before
                    // success is returned.
                    if (ts.Days <= 14) {
                        MessageBox.Show(this, "online хувилбарыг  ашиглах лиценз дуусахад " + ts.Days.ToString() + " өдөр үлдлээ", "Сануулга", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    activation_error = 0;
                    ret_val = true;
                    break;
                }
                else {
                    activation_error = 1;
                    addTextLine("unique activation id:" + row["activation_id"].ToString());
                    ret_val = false;
                    break;
                }
            }
        }
        // activation_id stays -1 when no row matched, which gives code 7.
        if (FormPlugin.activation_id <= -1) { activation_error = 7; return false; }
        return ret_val;
    }
    //===========================================BACKGROUND WORKER=====================================================
    private void Form1_Load(object sender, EventArgs e) {
        // Loads the background and icon images by resource name from PluginInterface._static.rm.
        BackgroundImage = (System.Drawing.Image)PluginInterface._static.rm.GetObject("pic_start_background");
        picHireCall.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("yellow_person");
        picDBConvert.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("book");
        picHelp.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("db_convert");
        if (File.Exists(Application.StartupPath + "[X_W?Vsk=hW?uh??jn")) { //шинэ хувилбар ирсэн байгаа эсэхийг шалгана
            // The pending file replaces the current one: the old copy is deleted, the new one
            // copied in, and the pending file removed, so the next load finds nothing pending. An
            // IOException is shown and leaves the files as they stood at the failure.
            try {
                if (File.Exists(Application.StartupPath + "[X_W?Vsk=h")) {
                    File.Delete(Application.StartupPath + "[X_W?Vsk=h");
                }
                File.Copy(Application.StartupPath + "[X_W?Vsk=hW?uh??jn", Application.StartupPath + "[X_W?Vsk=h", true);
                File.Delete(Application.StartupPath + "[X_W?Vsk=hW?uh??jn");
            }
            catch (IOException iox) {
                MessageBox.Show(this, "Failed opening working solution" + iox.Message);
            }
        }
    }

    /// <summary>
    /// Runs on the worker thread, or on the UI thread when Form1_Shown calls it directly. The
    /// update check comes first, and the connection setup only runs if no updater started.
    /// </summary>
    private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {//sqllogin 
        UpdateProgramm();
        if (updater_started) { return; }
        addTextLine("Setting database connection...");
        // The config is parsed as ';'-separated key=value pairs; keys are lower-cased and trimmed
        // before comparison, values are trimmed, and pairs without '=' are skipped.
        string config_file_cont = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "MX]pv1k28]`VbnWN_j");
        string[] config_pars = config_file_cont.Split(';');
        string database_name = string.Empty;
        foreach (string cur_conf_par in config_pars) {
            string[] conf_par_sides = cur_conf_par.Split('=');
            if (conf_par_sides.Length > 1) {
                if (conf_par_sides[0].ToLower().Trim() == "\\]b" || conf_par_sides[0].ToLower().Trim() == "[_bWa") {
                    // A server value that matches a marker also sets is_db_online, and the exact
                    // marker is replaced by the online host name.
                    FormPlugin.com_server = conf_par_sides[1].Trim();
                    if (FormPlugin.com_server.ToString().Trim() == "1`^p{n" || FormPlugin.com_server.ToString().Trim().Contains("1`^p")) {
                        FormPlugin.is_db_online = true; if (FormPlugin.com_server.ToString().Trim() == "1`^p{n") { FormPlugin.com_server = "onlinedb.example"; }
                    }
                }
            }
            if (conf_par_sides.Length > 1) {
                if (conf_par_sides[0].ToLower().Trim() == "xiq[f" || conf_par_sides[0].ToLower().Trim() == "Sbb") { database_name = conf_par_sides[1].Trim(); }
            }
        }

        // A server name that points to this machine, by marker, computer name or LAN address, is
        // rewritten to localhost.
        if (FormPlugin.com_server != DBNull.Value) {
            if (FormPlugin.com_server.ToString().Contains("cjwgdk")) {
                FormPlugin.com_server = FormPlugin.com_server.ToString().Replace("cjwgdk", "localhost");
            }
            else {
                string computer_name = SystemInformation.ComputerName.Trim();
                if (FormPlugin.com_server.ToString().Contains(computer_name)) {
                    FormPlugin.com_server = FormPlugin.com_server.ToString().Replace(computer_name, "localhost");
                }
                else {
                    // Connecting a UDP socket sends nothing, but it makes the OS pick the local
                    // interface for that route, whose address serves as the LAN IP. Any failure
                    // leaves com_server unchanged.
                    using (Socket socket =
                   new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP)) {
                        try {
                            socket.Connect("x/u6v:z^/>y~m/|Ewkh", 65530);
                            string LanIP = ((IPEndPoint)socket.LocalEndPoint).Address.ToString();
                            if (FormPlugin.com_server.ToString().Contains(LanIP.Trim())) {
                                FormPlugin.com_server = FormPlugin.com_server.ToString().Replace(LanIP.Trim(), "localhost");
                            }
                        }
                        catch { }
                    }
                }

            }
        }
        // Runs only when the config lacks both credential markers. For a local server, a value
        // chosen by marker and passed through DecodeData is appended; for an online server, the
        // whole string is rebuilt from com_server, database_name and databse_name_valid.
        if (!config_file_cont.Contains("{`h`afEC]sb_w") && !config_file_cont.Contains("{`h`afF<4")) {
            string mpass = String.Empty;
            if (!FormPlugin.is_db_online) {
                if (config_file_cont.Contains("pfw{{g|Ejg_cv")) {
                    mpass = "pfw{{g|Ejg_cv53jmmc_apm263^^";
                }
                if (config_file_cont.Contains("pfw{{g|Ejg_cvVi`")) {
                    mpass = "HEu~jubmi-";
                }
                config_file_cont = config_file_cont + "{`h`afF<4" + DecodeData(mpass);
            }
            else {
                string databse_name_valid = "uwk/{lk`{~k/";
                // Drops Cyrillic letters А–Я and а–я from database_name and appends the rest after
                // a fixed prefix, so "Сан2" contributes only "2". Ё and ё lie outside these ranges
                // and are kept.
                for (int i = 0; i < database_name.Length; i++) {
                    if (database_name[i] < 'А' || database_name[i] > 'Я') {
                        if (database_name[i] < 'а' || database_name[i] > 'я') {
                            databse_name_valid += database_name[i].ToString();
                        }
                    }
                }
                mpass = "HEu~jubmi-";
                config_file_cont = "X_`NW`f_x?lWN_j" + FormPlugin.com_server.ToString().Trim() + ",?kWNW^^?d]g^>?]j?]b?" + database_name + ",?iWN]g]iE]g]HEu~jubmi-?hc^?" + databse_name_valid + ",?hi\\?]j?" + DecodeData(mpass);
            }
        }
        // At most two attempts. A failure with one particular online server marker swaps in the
        // online host in both com_server and the string, then retries. Any other failure sets
        // exit_after_execute and first_call and stops.
        for (int i = 0; i < 2; i++) {
            var ret_val = FormPlugin.ConnectToInnerDB(config_file_cont, string.Empty);
            if (ret_val.is_succeeded) {
                // The connection is stored both in Conn and in FormPlugin.DBRes.conn;
                // ReadActivation and ActivationForm2 later receive Conn.
                Conn = (SqlConnection)ret_val.object_result;
                FormPlugin.DBRes.conn = Conn;
                addTextLine(global_words.txt_connecting + "...");
                return;
            }
            else {
                if (FormPlugin.is_db_online && FormPlugin.com_server.ToString().Trim() == "63^||6c7oqyxw") {
                    FormPlugin.com_server = "onlinedb.example";
                    config_file_cont = config_file_cont.Replace("63^||6c7oqyxw", FormPlugin.com_server.ToString().Trim());
                }
                else {
                    exit_after_execute = true;
                    addTextLine(ret_val.msg);
                    first_call = true;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Runs on the UI thread after DoWork. A failed connection leads to a password prompt, whose
    /// success alone reaches DialogResult.OK. Otherwise, unless an updater started, the licence is
    /// checked, and codes 1 and 7 open ActivationForm2 on the same connection.
    /// </summary>
    private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
        if (first_call) {
            // Any answer other than Yes returns and leaves the form open with its status text.
            if (MessageBox.Show(this, "skVcn}9wknih9ba=9mun8?usd8\\cy\\}8_{8h`?9xqj{9~{9|bivuubw{kj`vkuj`y/0", PluginInterface._static.words.caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; }
            FPasswordPromt fp = new FPasswordPromt();
            fp.Owner = this;
            if (fp.ShowDialog() != DialogResult.OK) {
                fp.Dispose();
                exit_after_execute = true;
                return;
            }
            else {
                fp.Dispose();
                UserAuthenticated = true;
                addTextLine(global_words.txt_connecting + "...");

            }

        }
        if (updater_started) { return; }
        if (exit_after_execute && UserAuthenticated == false) { return; }
        // The short-circuit keeps ReadActivation, and its use of Conn, from running once the
        // password prompt has succeeded.
        if (UserAuthenticated == false && ReadActivation(Conn) == false) {
            switch (activation_error) {
                case 1:
                    addTextLine("Лиценз дууссан байна.");
                    if (MessageBox.Show(this, ulangHu.GetTranslatedMessage(11), PluginInterface._static.words.caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; } break;
                case 7: addTextLine("Шинэ өгөгдлийн сан суулгах");
                    if (MessageBox.Show(this, ulangHu.GetTranslatedMessage(30), PluginInterface._static.words.caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; } break;
                // Codes 2, 5, 6 and 8 only log their number and return without closing the form.
                default: if (activation_error > 0) { addTextLine("error" + activation_error.ToString()); return; } break;
            }

            // ActivationForm2 gets its own title and label texts for an expired licence (1) and
            // for a missing activation (7).
            ActivationForm2 fC = new ActivationForm2();
            fC.Owner = this;
            if (activation_error == 1) {
                fC.Text = "skVcn}9wknih9ba=9mun8?usd8\\cy\\}8_{8h`?9xqj{9~{9|bivuubw{kj`vkuj`y";

                fC.CodeHintLabel.Text = "W^?_n=`emjlgkhmv";
                fC.headerInfoLabel.Text = "W^?пн=нпеп?Д?Д?$??-пнДп.=";
            }
            if (activation_error == 7) {

                fC.Text = "W^V`j9_0";
                fC.CodeHintLabel.Text = "[c~`u;@oaqu";
                fC.headerInfoLabel.Text = "VwaEVk`_~";

            }
            fC.Conn = Conn;
            // Cancelling ActivationForm2 returns without setting DialogResult.
            if (fC.ShowDialog() != DialogResult.OK) {
                fC.Dispose();
                return;
            }
            else {
                fC.Dispose();
            }
        }
        DialogResult = DialogResult.OK;
    }
    /// <summary>
    /// When Program.IsInitialized is false, the work runs on backgroundWorker1. Otherwise both
    /// handlers run in order on the UI thread with null arguments, which neither handler reads.
    /// </summary>
    private void Form1_Shown(object sender, EventArgs e) {
        lblStatus.Text = string.Empty;
        if (!Program.IsInitialized) {
            backgroundWorker1.RunWorkerAsync();
        }
        else {
            backgroundWorker1_DoWork(null, null);
            backgroundWorker1_RunWorkerCompleted(null, null);
        }
    }

    /// <summary>
    /// Appends one line to lblStatus. From another thread it calls itself again through Invoke,
    /// which blocks that thread until the UI thread has appended the text.
    /// </summary>
    private void addTextLine(string txt) {
        if (lblStatus.InvokeRequired) { lblStatus.Invoke(new Action<string>(addTextLine), txt); return; }
        lblStatus.Text = lblStatus.Text + txt + Environment.NewLine;
    }

    /// <summary>
    /// Opens an executable from the startup folder through FOpenThirdExe, or shows translated
    /// message 81 when the file is missing.
    /// </summary>
    private void picHireCall_Click(object sender, EventArgs e) {
        string exe_path = Application.StartupPath + "uKmm>b2IA1_ki2iILz{ffF??G~??f??=k";
        if (!File.Exists(exe_path)) {
            MessageBox.Show(this, ulangHu.GetTranslatedMessage(81));
            return;
        }
        PluginForms.FOpenThirdExe frmLinkSys = new PluginForms.FOpenThirdExe();
        frmLinkSys.ThirdExePath = exe_path;
        frmLinkSys.ThirdExeProcessName = "SkypeTools";
        frmLinkSys.ShowDialog();
        frmLinkSys.Dispose();
    }

    /// <summary>
    /// Wired to picDBConvert. Tries paths under the root of the system drive, then one in the
    /// startup folder, and shows translated message 178 when none exists.
    /// </summary>
    private void picSelectHelp_Click(object sender, EventArgs e) {
        string pdf_path = string.Empty;
        string root_folder = Path.GetPathRoot(Environment.SystemDirectory);
        bool pdf_found = false;
        pdf_path = root_folder + "VdxWhkl^Vdxj[bjWFGko9>?PM}9>?svrWXXFrp~\\T<lb_a]bjWFGko9>?PM}9>?svrWXXFrp~\\T<cehSMM<mb\\ysp<{mZtx9~9";
        if (File.Exists(pdf_path)) pdf_found = true;
        if (!pdf_found) {
            pdf_path = root_folder + "VdxWhkl^Vdxj[bjWFGko9>?PM}9>?svrWXXFrp~\\T<lb_a]bjWFGko9>?PM}9>?svrWXXFrp~\\T<cehSMM<mb\\ysp<{mZtx9~9";
            if (File.Exists(pdf_path)) pdf_found = true;
        }
        if (!pdf_found) {
            pdf_path = Application.StartupPath + "ISZr:58j={oN_{J9~{%~j~6:|2:./8k>:990>~{:";
        }
        // pdf_found stays false for the startup-folder path, so this File.Exists is that path's
        // only check.
        if (!pdf_found && !File.Exists(pdf_path)) {
            MessageBox.Show(this, ulangHu.GetTranslatedMessage(178));
            return;
        }
        PluginForms.FOpenThirdExe frmLinkSys = new PluginForms.FOpenThirdExe();
        frmLinkSys.ThirdExePath = pdf_path;
        // lookup_in_background is set only when the chosen path contains a particular substring.
        if (pdf_path.Contains("~^xxs^~zy~ok_~`|x")) frmLinkSys.lookup_in_background = true;
        frmLinkSys.ThirdExeProcessName = "AcrobatReader";
        frmLinkSys.ShowDialog();
        frmLinkSys.Dispose();
    }
    /// <summary>
    /// Wired to picHelp; it uses the same executable and fallback message as picHireCall_Click.
    /// </summary>
    private void picHelpVideo_Click(object sender, EventArgs e) {
        string exe_path = Application.StartupPath + "uKmm>b2IA1_ki2iILz{ffF??G~??f??=k";
        if (!File.Exists(exe_path)) {
            MessageBox.Show(this, ulangHu.GetTranslatedMessage(81));
            return;
        }

        PluginForms.FOpenThirdExe frmLinkSys = new PluginForms.FOpenThirdExe();
        frmLinkSys.ThirdExePath = exe_path;
        frmLinkSys.ThirdExeProcessName = "SkypeTools";
        frmLinkSys.ShowDialog();
        frmLinkSys.Dispose();
    }
    /// <summary>
    /// Reads an update manifest from the startup folder into ds, returning quietly when the file is
    /// absent, unreadable or lacks the expected table. The first manifest row whose folder is
    /// missing under KOY triggers deletion of one file and the whole KOY directory, a one-second
    /// pause, and a return without starting the updater.
    /// </summary>
    private void UpdateProgramm() {
        if (!File.Exists(Application.StartupPath + "{?{j^D`}~?`p")) return;

        DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "KOY");
        try {
            ds.ReadXml(Application.StartupPath + "{?{j^D`}~?`p", XmlReadMode.Auto);
        }
        catch { return; }
        if (!ds.Tables.Contains("~^b^h")) { return; }
        foreach (DataRow row in ds.Tables["~^b^h"].Rows) {
            // Drops the last four characters, so "Data.zip" gives "Data"; names shorter than four
            // characters make Substring throw.
            string folder_name_to_check = row["folder_name"].ToString().Substring(0, row["folder_name"].ToString().Length - 4);
            bool folder_exists = false;
            foreach (DirectoryInfo cur_dir in di.GetDirectories()) {
                if (Path.GetFileName(cur_dir.FullName) == folder_name_to_check) {
                    folder_exists = true;
                    break;
                }
            }
            if (!folder_exists) {
                try {
                    if (File.Exists(Application.StartupPath + "{jmmg1zA1`")) { File.Delete(Application.StartupPath + "{jmmg1zA1`"); } di.Delete(true);
                }
                catch { }
                addTextLine(folder_name_to_check + " suulgaj bna.");
                Thread.Sleep(1000);
                return;
            }
        }
        // When every folder exists and the manifest has rows, the updater in the startup folder is
        // started, after a download through webdata.downloadFromWeb if it is absent.
        // updater_started then stops DoWork and the completion handler. A failed download only
        // logs a message.
        if (ds.Tables["~^b^h"].Rows.Count > 0) {
            addTextLine("is{l1E~5e=e=e[kolz/~sJjX");
            if (File.Exists(Application.StartupPath + "[X_W?Vsk=h")) {
                Thread.Sleep(1000);
                Process.Start(new ProcessStartInfo() { FileName = Application.StartupPath + "[X_W?Vsk=h" });
                updater_started = true;
                return;
            }
            if (!webdata.downloadFromWeb("W^Qj^{Mtx~`el{1?v}~~e{F??W^k@D><<;Fv}~~e{F??W^k@D><DctA>=<n??idnLMltA", "Fv}~~e{F??W^k@D><@>", Application.StartupPath + "[X_W?Vsk=h")) {
                addTextLine("2~mmn?gyxq1?cx}x?mrc`1?it}|~e{/");
                return;
            }
            if (File.Exists(Application.StartupPath + "[X_W?Vsk=h")) {
                Thread.Sleep(1000);
                Process.Start(new ProcessStartInfo() { FileName = Application.StartupPath + "[X_W?Vsk=h" });
                updater_started = true;
                return;
            }
            addTextLine("2~mmn?gyxq1?cx}x?mrc`1?it}|~e{/");
            return;
        }
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
        this.lblStatus = new DevExpress.XtraEditors.LabelControl();
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
        this.picHireCall = new DevExpress.XtraEditors.PictureEdit();
        this.picDBConvert = new DevExpress.XtraEditors.PictureEdit();
        this.picHelp = new DevExpress.XtraEditors.PictureEdit();
        ((System.ComponentModel.ISupportInitialize)(this.picHireCall.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picDBConvert.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picHelp.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // backgroundWorker1
        // 
        this.backgroundWorker1.WorkerSupportsCancellation = true;
        this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
        this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
        // 
        // lblStatus
        // 
        this.lblStatus.Appearance.ForeColor = System.Drawing.Color.White;
        this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblStatus.Location = new System.Drawing.Point(37, 124);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new System.Drawing.Size(267, 13);
        this.lblStatus.TabIndex = 0;
        this.lblStatus.Text = ".";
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
        this.btnCancel.Text = " x";
        // 
        // picHireCall
        // 
        this.picHireCall.Cursor = System.Windows.Forms.Cursors.Hand;
        this.picHireCall.Location = new System.Drawing.Point(33, 265);
        this.picHireCall.Name = "picHireCall";
        this.picHireCall.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picHireCall.Properties.Appearance.Options.UseBackColor = true;
        this.picHireCall.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picHireCall.Size = new System.Drawing.Size(109, 25);
        this.picHireCall.TabIndex = 4;
        this.picHireCall.Click += new System.EventHandler(this.picHireCall_Click);
        // 
        // picDBConvert
        // 
        this.picDBConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.picDBConvert.Cursor = System.Windows.Forms.Cursors.Hand;
        this.picDBConvert.Location = new System.Drawing.Point(150, 265);
        this.picDBConvert.Name = "picDBConvert";
        this.picDBConvert.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picDBConvert.Properties.Appearance.Options.UseBackColor = true;
        this.picDBConvert.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picDBConvert.Size = new System.Drawing.Size(105, 25);
        this.picDBConvert.TabIndex = 52;
        this.picDBConvert.ToolTip = "Өгөгдлийн сан шилжүүлэх хэсэг рүү ороод өгөгдлийн санг хөрвүүлнэ.";
        this.picDBConvert.Click += new System.EventHandler(this.picSelectHelp_Click);
        // 
        // picHelp
        // 
        this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
        this.picHelp.Location = new System.Drawing.Point(258, 267);
        this.picHelp.Name = "picHelp";
        this.picHelp.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picHelp.Properties.Appearance.Options.UseBackColor = true;
        this.picHelp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picHelp.Size = new System.Drawing.Size(25, 25);
        this.picHelp.TabIndex = 53;
        this.picHelp.ToolTip = "Санамж хэсэг";
        this.picHelp.Click += new System.EventHandler(this.picHelpVideo_Click);
        // 
        // Form1
        // 
        this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(136)))), ((int)(((byte)(97)))));
        this.Appearance.Options.UseBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(600, 300);
        this.Controls.Add(this.picHelp);
        this.Controls.Add(this.picDBConvert);
        this.Controls.Add(this.picHireCall);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.lblStatus);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "Form1";
        this.ShowIcon = false;
        this.ShowInTaskbar = true;
        this.Text = "Form1";
        this.Load += new System.EventHandler(this.Form1_Load);
        this.Shown += new System.EventHandler(this.Form1_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.picHireCall.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picDBConvert.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picHelp.Properties)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.BackgroundWorker backgroundWorker1;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Grows downward as addTextLine appends lines, because its AutoSizeMode is Vertical.
    /// </summary>
    DevExpress.XtraEditors.LabelControl lblStatus;
    /// <summary>
    /// Acts as the form's CancelButton with DialogResult.Cancel, so Esc or a click closes the form
    /// at any point.
    /// </summary>
    DevExpress.XtraEditors.SimpleButton btnCancel;
    DevExpress.XtraEditors.PictureEdit picHireCall;
    DevExpress.XtraEditors.PictureEdit picDBConvert;
    DevExpress.XtraEditors.PictureEdit picHelp;
}
