// Tests of the main window's background jobs and outside services (tracker issue 8): updates and ads over a
// local HTTP server, the start-up banner, the e-receipt, card terminal and e-prescription stand-ins, the backup
// job, the chat panel, the logs and the offline caches.
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using PluginInterface;
using Xunit;

namespace Pos.Tests
{
    /// <summary>
    /// Runs the point-of-sale main window against a fresh database and local HTTP servers, then
    /// checks its background work: ads and update packages, the start-up banner, VAT sends, card
    /// settlement and data send, the backup job, the chat staff list and the offline caches. Each
    /// test builds settings, files and processes in the constructor or early in its body, then
    /// starts the window on a Harness UI thread. It then polls with Until, which also answers stray
    /// message boxes, and closes the window. Static settings and files beside the program are
    /// shared by every test, so the constructor and Dispose both clear them.
    /// </summary>
    public class BackgroundTests : IDisposable
    {
        /// <summary>
        /// Files the program reads and writes beside itself; Clean removes the ones these tests
        /// create there.
        /// </summary>
        static readonly string App = Application.StartupPath;
        /// <summary>
        /// A per-instance folder with a random name. It is the HTTP servers' working folder and
        /// holds the Services log, so parallel instances never share files.
        /// </summary>
        readonly string web = Path.Combine(Path.GetTempPath(), "pos-web-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The UI thread most recently started by Start, read by Until only to add its error to a
        /// timeout message.
        /// </summary>
        static Harness.UiThread current;
        Process http;
        Process services;

        public BackgroundTests()
        {
            Directory.CreateDirectory(web);
            // The message list is shared with the UI threads that record dialogs, so it is cleared
            // under its own lock.
            lock (Harness.Messages)
            {
                Harness.Messages.Clear();
            }
            // Leftovers from an earlier test would change what the update job finds at start, so
            // both files and statics are reset before every test.
            Clean();
            Reset();
        }

        static void Clean()
        {
            // Each entry may be a folder or a file: folders are removed with their contents.
            // File.Delete does not throw when the path is missing, so absent entries pass quietly.
            foreach (string path in new[] { App + "/p", App + "/ads_data.xml", App + "/Ads_config.xml", App + "/startup", App + "/DownloadManager.exe", App + "/syncParam.txt" })
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                File.Delete(path);
            }
        }

        void Reset()
        {
            // These statics live for the whole process. Without resetting them, one test's
            // finished start-up or loaded background would carry into the next.
            AdsPanel.AdsPanel.is_start_finished = false;
            AdsPanel.AdsPanel.is_Img_Main_Back_Loaded = false;
            AdsPanel.AdsPanel.img_Main_Back = null;
            // An interval of 60 is what the update-tick arithmetic in
            // AFailedDownloadEndsInTheHomeMessageAndTheLog counts on.
            FormPlugin.DefaultSettings.update_interval = 60;
            FormPlugin.DefaultSettings.UpdateURL = string.Empty;
            FormPlugin.DefaultSettings.WebApiURL = string.Empty;
            FormPlugin.DefaultSettings.is_enable_VAT = false;
            FormPlugin.DefaultSettings.is_show_reclampanel = true;
        }

        public void Dispose()
        {
            // The same cleanup as the constructor. It runs even when the test failed, so no
            // statics, files or servers leak into the next test.
            Clean();
            Reset();
            // Either process may be null when the test never started that server; ones that
            // already exited are skipped.
            foreach (Process process in new[] { http, services })
            {
                if (process != null && !process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
            // Deleted last, after the servers whose working folder it is have been stopped.
            Directory.Delete(web, true);
        }

        static int FreePort()
        {
            // Port 0 asks the operating system for any unused loopback port. The listener is
            // stopped at once, so the number is free for the server about to bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static Process Serve(string file, string arguments, string folder, string url)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = folder, RedirectStandardOutput = true, RedirectStandardError = true };
            Process process = Process.Start(info);
            // Blocks until the server answers. An HTTP error such as a 404 still carries a
            // response and counts as up, while a refused connection has no response and keeps the
            // loop polling.
            Until(() =>
            {
                try
                {
                    new WebClient().DownloadString(url);
                    return true;
                }
                catch (WebException e)
                {
                    return e.Response != null;
                }
            });
            return process;
        }

        /// <summary>The update and web API settings point at a static HTTP server serving the test's folder.</summary>
        void StartWeb()
        {
            // The port is parsed back out of the URL so the server binds exactly the port the
            // settings will name.
            string url = "http://127.0.0.1:" + FreePort() + "/";
            http = Serve("python3", "-m http.server --bind 127.0.0.1 " + new Uri(url).Port, web, url);
            // Both settings get the same base URL, so ads lists, packages and web API pages are
            // all files under the test folder.
            FormPlugin.DefaultSettings.UpdateURL = url;
            FormPlugin.DefaultSettings.WebApiURL = url;
        }

        /// <summary>The PosAPI, card terminal and e-prescription stand-in; returns its log file.</summary>
        string StartServices()
        {
            // The Services program takes its port and log path as arguments. Each path is quoted
            // in case it has spaces.
            int port = FreePort();
            string log = Path.Combine(web, "services.log");
            string url = "http://127.0.0.1:" + port + "/";
            services = Serve("dotnet", "\"" + Path.Combine(Harness.Root, "stubs/Services/bin/Debug/net10.0/Services.dll") + "\" " + port + " \"" + log + "\"", web, url);
            // Each service is reached under its own prefix on one server, and the log records the
            // paths called, which the tests search.
            FormPlugin.DefaultSettings.posapi_url = url + "posapi/";
            FormPlugin.DefaultSettings.emd_url = url + "emd/";
            FormPlugin.DefaultSettings.epos_url = url + "epos/";
            return log;
        }

        /// <summary>
        /// Polls done about every 200 ms until it is true, failing after milliseconds (30 s by
        /// default, so roughly 150 polls). The failure text names the calling site, the recorded
        /// messages, the open forms and the UI thread's error.
        /// </summary>
        static void Until(Func<bool> done, bool answer = true, int milliseconds = 30000, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out at line " + line + "; messages: " + string.Join(" | ", Harness.Messages) + "; open: " + string.Join(", ", Harness.OpenForms().ConvertAll(f => f.GetType().Name)) + "; error: " + (current == null ? null : current.Error));
                // Pass answer false when the test must find and answer a dialog itself; otherwise
                // Harness answers any pending message boxes on each poll.
                if (answer)
                {
                    Harness.AnswerMessages();
                }
                Thread.Sleep(200);
            }
        }

        static SqlConnection NewShop()
        {
            // Every call makes a new catalog, so each test starts from empty tables plus these two
            // users and one warehouse.
            SqlConnection conn = Harness.Open(Harness.NewCatalog());
            Harness.Exec(conn, "insert into users (user_name, password, role_id) values ('ann', 'pw', 1)");
            Harness.Exec(conn, "insert into users (user_name, password, role_id) values ('bob', 'pw2', 1)");
            Harness.Exec(conn, "insert into tWarehouse (name) values ('main')");
            // Warehouse 1 is the row just inserted, and the offline test's stock move uses it too.
            FormPlugin.DefaultSettings.active_warehouse_id = 1;
            return conn;
        }

        /// <summary>Starts the main window as RENVERA.Program hands it on; returns once its window exists.</summary>
        static RENVERA.MainForm Start(SqlConnection conn, bool offline, out Harness.UiThread ui)
        {
            RENVERA.MainForm main = null;
            // The form is built and run on the UI thread, and the connection and offline mode are
            // set before Application.Run so the start-up sees them.
            ui = new Harness.UiThread(() =>
            {
                main = new RENVERA.MainForm();
                main.Conn = conn;
                FormPlugin.DBRes.conn = conn;
                main.WriteOfflineMode(offline);
                Application.Run(main);
            });
            current = ui;
            // Messages are not auto-answered here, so a start-up dialog such as the VAT warning
            // stays open for the test to find.
            Until(() => main != null && main.IsHandleCreated, false);
            return main;
        }

        /// <summary>
        /// Signs in as ann and waits until the start-up has ended: it ends at the hidden permission query
        /// (MainForm.Startup.cs), whose error message is answered.
        /// </summary>
        static void SignIn(RENVERA.MainForm main)
        {
            // Field text is set through On, and the login click is posted instead. This leaves the
            // test thread free to poll and answer the dialogs the sign-in raises.
            Form signIn = Harness.WaitForForm(f => f is StartupForm);
            Harness.On(signIn, () =>
            {
                Harness.Field<Control>(signIn, "nameCombo").Text = "ann";
                Harness.Field<Control>(signIn, "passwordEdit").Text = "pw";
            });
            Harness.Post(signIn, () => Harness.Field<Button>(signIn, "loginButton").PerformClick());
            // Done when a recorded message holds this code, which the existing summary ties to the
            // permission query's error.
            Until(() => Harness.Messages.Exists(m => m.Contains("137685269")));
        }

        static void Close(RENVERA.MainForm main, Harness.UiThread ui)
        {
            Harness.Post(main, () => main.Close());
            // Either the UI thread ends within a 100 ms join or the form is disposed. Until
            // meanwhile answers any closing prompts.
            Until(() => ui.Join(100) || main.IsDisposed);
        }

        void WritePackage(string name, string picture)
        {
            // A package is one zip entry holding a blank 40×30 PNG under the given name. The
            // update tests then expect it unpacked into a folder named after the zip.
            using (ZipFile zip = new ZipFile())
            using (Bitmap bitmap = new Bitmap(40, 30))
            using (MemoryStream png = new MemoryStream())
            {
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                zip.AddEntry(picture, png.ToArray());
                zip.Save(Path.Combine(web, name));
            }
        }

        static string AdsList(params int[] numbers)
        {
            return AdsList(0, numbers);
        }

        /// <summary>
        /// A negative number writes "x" as the file_no, giving a row whose number is not numeric.
        /// The level becomes each row's display_time. For example AdsList(1, 2) gives one row,
        /// file_no 2 and file_name pack2.zip, with display_time 1.
        /// </summary>
        static string AdsList(int level, params int[] numbers)
        {
            string xml = "<?xml version='1.0' encoding='utf-8' ?><ads>";
            foreach (int number in numbers)
            {
                xml += "<Ads><file_no>" + (number < 0 ? "x" : number.ToString()) + "</file_no><click_url>http://x.example/?a=1</click_url><file_name>pack" + number + ".zip</file_name><file_date>2026-01-0" + number + "</file_date><display_time>" + level + "</display_time></Ads>";
            }
            return xml + "</ads>";
        }

        [Fact]
        public void UpdateDownloadsUnpacksAndListsThePackageAndTheAdsPanelShowsIt()
        {
            StartWeb();
            Directory.CreateDirectory(Path.Combine(web, "ads"));
            // Level 0 with package 1. ALevelOnePackageIsAppliedThroughTheUpdateWindow uses level 1
            // to take the update-window path instead.
            File.WriteAllText(Path.Combine(web, "ads/ads_data.xml"), AdsList(0, 1));
            WritePackage("pack1.zip", "ad1.png");
            SqlConnection conn = NewShop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);
            // The local list appears only after the package is downloaded and unpacked, so its
            // existence marks the end of the update job.
            Until(() => File.Exists(App + "/p/ads/ads_data.xml"));
            Assert.True(File.Exists(App + "/p/ads/pack1/ad1.png"));
            Assert.Contains("<file_name>pack1.zip</file_name>", File.ReadAllText(App + "/p/ads/ads_data.xml"));
            AdsPanel.AdsPanel ads = Harness.Field<AdsPanel.AdsPanel>(main, "adsPanel");
            Until(() => Harness.On(main, () => Harness.Field<PictureBox>(ads, "picture").Image != null));
            // The first picture becomes the sale grid's background once, on refreshTimer's tick. (The online
            // start-up ends at the hidden permission query before it starts refreshTimer: started here as its
            // last step would.)
            Harness.On(main, () => Harness.Field<System.Windows.Forms.Timer>(main, "refreshTimer").Start());
            Until(() => Harness.On(main, () => Harness.Field<Control>(main, "gridControl").BackgroundImage != null));
            // The shared static is checked to be empty once the grid holds the background.
            Assert.Null(AdsPanel.AdsPanel.img_Main_Back);

            // With a package in, the sync menu item starts the download manager that sits beside the program
            // with its parameter file (its backslashed paths reach them through MONO_IOMAP, as in scripts/test.sh).
            File.WriteAllText(App + "/DownloadManager.exe", "#!/bin/sh\ntouch '" + web + "/manager'\n");
            // Without the execute bit the script could not be started as a program.
            Process.Start("chmod", "+x \"" + App + "/DownloadManager.exe\"").WaitForExit();
            File.WriteAllText(App + "/syncParam.txt", string.Empty);
            Harness.Post(main, () => Harness.Field<ToolStripItem>(main, "updatesMenuItem").PerformClick());
            Until(() => File.Exists(web + "/manager"));
            Close(main, ui);
            Assert.Null(ui.Error);
        }

        [Fact]
        public void ALevelOnePackageIsAppliedThroughTheUpdateWindow()
        {
            StartWeb();
            Directory.CreateDirectory(Path.Combine(web, "ads"));
            File.WriteAllText(Path.Combine(web, "ads/ads_data.xml"), AdsList(1, 2));
            WritePackage("pack2.zip", "ad2.png");
            SqlConnection conn = NewShop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);

            // The update job opens UpdateForm, which starts at once and closes when the package is in.
            Until(() => File.Exists(App + "/p/ads/ads_data.xml") && !Harness.OpenForms().Exists(f => f.GetType().Name == "UpdateForm" && f.Visible));
            Assert.True(File.Exists(App + "/p/ads/pack2/ad2.png"));
            Assert.Contains("<file_no>2</file_no>", File.ReadAllText(App + "/p/ads/ads_data.xml"));
            Close(main, ui);
        }

        [Fact]
        public void AFailedDownloadEndsInTheHomeMessageAndTheLog()
        {
            SqlConnection conn = NewShop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);

            // The next check (every update_interval minutes on refreshTimer) finds a server without the ads list:
            // the download's own log event and ShowUpdateResult both log the failure. (The online start-up ends
            // at the hidden permission query before it starts refreshTimer: started here as its last step would.)
            StartWeb();
            Harness.On(main, () =>
            {
                // With update_interval 60 a check falls every 60 × 60 = 3600 ticks. Starting at
                // 3599, the very next tick runs it.
                typeof(RENVERA.MainForm).GetField("updateTicks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(main, 60 * 60 - 1);
                Harness.Field<System.Windows.Forms.Timer>(main, "refreshTimer").Start();
            });
            // The expected text is the download URL followed by the 404 error text this server
            // returns, matched as a parameter rather than spliced into the SQL.
            Until(() => Convert.ToInt32(Harness.Scalar(conn, "select count(*) from home_message where label_type = @p0", FormPlugin.DefaultSettings.UpdateURL + "ads/ads_data.xml: The remote server returned an error: (404) File not found.")) >= 2);
            // The failure must also appear in the message panel as a red label naming the ads
            // list.
            Until(() => Harness.On(main, () =>
            {
                foreach (Control label in Harness.Field<Control>(main, "messagePanel").Controls)
                {
                    if (label.Text.Contains("ads/ads_data.xml") && label.ForeColor == Color.Red)
                    {
                        return true;
                    }
                }
                return false;
            }));
            // The failed run no longer counts as an open dialog, so later update and backup runs go ahead.
            Assert.False(Harness.Field<bool>(main, "isDialogOpen"));
            Close(main, ui);
        }

        // The queue takes the remote rows numbered above the last row of the local list (every row when there is
        // no local list), skipping rows whose number is not a number.
        [Theory]
        [InlineData(null, new[] { 1, 2 }, "1,2")]
        [InlineData(new[] { 11, 12 }, new[] { 12, 13 }, "13")]
        [InlineData(new[] { 12 }, new[] { -1, 14 }, "14")]
        public void ThePackageListQueuesOnlyNewerPackages(int[] local, int[] remote, string queued)
        {
            StartWeb();
            Directory.CreateDirectory(Path.Combine(web, "ads"));
            File.WriteAllText(Path.Combine(web, "ads/ads_data.xml"), AdsList(remote));
            if (local != null)
            {
                File.WriteAllText(App + "/ads_data.xml", AdsList(local));
            }
            FormPlugin.Common_Output output = null;
            // The form is never shown. DownloadUpdateList is called on a UI thread and the form is
            // disposed at once, so only the list download and queue are tested.
            Harness.UiThread ui = new Harness.UiThread(() =>
            {
                using (RENVERA.MainForm main = new RENVERA.MainForm())
                {
                    output = (FormPlugin.Common_Output)Harness.Call(main, "DownloadUpdateList");
                }
            });

            Assert.True(ui.Join(30000));
            Assert.Null(ui.Error);
            Assert.True(output.is_succeeded, output.msg);
            // The queue is a static list on a type found by name in the program's assembly. Its
            // numbers are joined with commas, so {13} compares as "13".
            System.Collections.IList items = (System.Collections.IList)typeof(RENVERA.MainForm).Assembly.GetType("ActivationItems").GetField("Items").GetValue(null);
            string numbers = string.Empty;
            foreach (RENVERA.LookupItem item in items)
            {
                numbers += (numbers == string.Empty ? string.Empty : ",") + item.GetNumber();
            }
            Assert.Equal(queued, numbers);
        }

        [Fact]
        public void TheStartupBannerLinkComesFromTheWebApi()
        {
            StartWeb();
            Directory.CreateDirectory(Path.Combine(web, "home_statuses"));
            // Two banner rows whose ids differ only in the last digit. Only the picture's trailing
            // 42 picks the expected link, which 41 would not match.
            File.WriteAllText(Path.Combine(web, "home_statuses/getBannerTop.php"), "{\"db_table\":[{\"id\":41,\"img_href\":\"http://other.example/\"},{\"id\":42,\"img_href\":\"http://banner.example/a\"}]}");
            Directory.CreateDirectory(App + "/startup");
            using (Bitmap bitmap = new Bitmap(20, 20))
            {
                // The date part is 30 days after today, written as yyMMdd. The third part and the
                // trailing id follow the shape the start-up form parses from the name.
                bitmap.Save(App + "/startup/a_b_3_" + DateTime.Now.AddDays(30).ToString("yyMMdd") + "_x_42.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            // Cleared again in the finally, since this static would otherwise reach later tests.
            FormPlugin.orion_token = "token";
            FormPlugin.DBRes.conn = NewShop();
            StartupForm form = null;
            Harness.UiThread ui = new Harness.UiThread(() =>
            {
                form = new StartupForm();
                Application.Run(form);
            });

            try
            {
                // The link is read on the form's own thread once its handle exists.
                Until(() => form != null && form.IsHandleCreated && Harness.On(form, () => Harness.Field<string>(form, "bannerLink")) == "http://banner.example/a");
            }
            finally
            {
                // The form is closed even when the wait timed out, so its UI thread does not
                // outlive the test.
                FormPlugin.orion_token = string.Empty;
                Harness.Post(form, () => form.Close());
                Until(() => ui.Join(100));
            }
        }

        [Fact]
        public void VatInformationAtStartAndTheTimedSendAreLogged()
        {
            string log = StartServices();
            // VAT is on with the version-3 API, so the start-up and timed send go to the /posapi/
            // service started just above.
            FormPlugin.DefaultSettings.is_enable_VAT = true;
            FormPlugin.DefaultSettings.posapi_Version = FormPlugin.DefaultSettings.POSAPI_VERSION.version_3;
            SqlConnection conn = NewShop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Start(conn, false, out ui);

            // Nothing has been sent yet: the start-up warns and offers the sync, which sends at once.
            Form warning = Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm" && Harness.Field<string>(f, "msgbox_text").Contains("137689012"));
            Harness.Answer(warning, DialogResult.Yes);
            Form sync = Harness.WaitForForm(f => f is EBarimt_Staffs.FSyncWithVAT);
            // Messages are not auto-answered while the sync runs, and its close button being
            // enabled marks the end of the send.
            Until(() => Harness.On(sync, () => Harness.Field<Button>(sync, "closeButton").Enabled), false);
            Harness.Post(sync, () => Harness.Field<Button>(sync, "closeButton").PerformClick());
            SignIn(main);
            // Both values come back from the posapi service during the start-up sync.
            Assert.Equal("1", FormPlugin.DefaultSettings.posapi_id);
            Assert.Equal("0000000", FormPlugin.DefaultSettings.posapi_regno);

            // At auto_sync_VAT_time refreshTimer queues vatSendWorker, which sends and logs. (The online start-up
            // ends at the hidden permission query before it starts refreshTimer: started here as its last step would.)
            // The last timed send was yesterday at that time.
            System.Reflection.FieldInfo lastRun = typeof(RENVERA.MainForm).GetField("lastVatRun", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Harness.On(main, () => Harness.Field<System.Windows.Forms.Timer>(main, "refreshTimer").Start());
            Until(() =>
            {
                // Set again on every poll, so the timed slot keeps matching the current minute
                // even if the clock crosses one. For example, at 14:05 it is 14 × 60 + 5 = 845.
                FormPlugin.DefaultSettings.auto_sync_VAT_time = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                // While the last run is not today it is held at yesterday. Once the timed send
                // stamps today, it is left alone and the loop waits for the message.
                if (!(lastRun.GetValue(main) is DateTime) || ((DateTime)lastRun.GetValue(main)).Date != DateTime.Today)
                {
                    lastRun.SetValue(main, DateTime.Now.AddDays(-1));
                }
                return Convert.ToInt32(Harness.Scalar(conn, "select count(*) from home_message where label_type = '137633544' and is_notify_item = 1")) == 1;
            }, true, 70000);
            Assert.Equal(1, Convert.ToInt32(Harness.Scalar(conn, "select count(*) from home_message where is_notify_item = 1 and label_type = @p0", "Цахим баримт амжилттай синк хийлээ.")));
            // Splitting on the path gives one more piece than matches, so minus one counts the
            // sends. The two are the start-up sync and the timed send.
            Assert.Equal(2, File.ReadAllText(log).Split(new[] { "/posapi/sendData" }, StringSplitOptions.None).Length - 1);
            Close(main, ui);
        }

        [Fact]
        public void CardSettlementAndPrescriptionSendReachTheirServices()
        {
            string log = StartServices();
            SqlConnection conn = NewShop();
            Harness.Exec(conn, "insert into product (name, price) values ('Aspirin', 500)");
            Harness.Exec(conn, "insert into sale (total, paid) values (1000, 1000)");
            // One sale line for 2 × 500 = 1000, which the data send reports as one line received.
            Harness.Exec(conn, "insert into sale_line (sale_id, product_id, qty, price, amount) values (1, 1, 2, 500, 1000)");
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);

            // The menu handler is called with a null sender and posted, since the settlement
            // window it opens may be modal.
            Harness.Post(main, () => Harness.Call(main, "OpenSettlement", null, EventArgs.Empty));
            Form settlement = Harness.WaitForForm(f => f is EPos_Kanb_Staffs.FSettlement);
            Harness.On(settlement, () => Harness.Field<Button>(settlement, "settleButton").PerformClick());
            // The settle click runs synchronously on the window's thread, so the label already
            // holds the service's reply.
            Assert.Contains("0", Harness.On(settlement, () => Harness.Field<Label>(settlement, "resultLabel").Text));
            Harness.On(settlement, () => settlement.Close());

            Harness.Post(main, () => Harness.Call(main, "OpenDataSend", null, EventArgs.Empty));
            Form send = Harness.WaitForForm(f => f is EMD_Staffs.FSendDataToEMYaam);
            Harness.On(send, () => Harness.Field<Button>(send, "sendButton").PerformClick());
            Assert.Equal("OK: 1 lines received", Harness.On(send, () => Harness.Field<Label>(send, "resultLabel").Text));
            Harness.On(send, () => send.Close());

            string sent = File.ReadAllText(log);
            // The log shows that the settlement reached the epos service and the product name
            // reached the data send.
            Assert.Contains("/epos/settlement", sent);
            Assert.Contains("Aspirin", sent);
            Close(main, ui);
        }

        [Fact]
        public void TheBackupJobRunsEveryThreeHoursAndEndsForThisServer()
        {
            SqlConnection conn = NewShop();
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);
            BackgroundWorker backupWorker = Harness.Field<BackgroundWorker>(main, "backupWorker");
            bool done = false;
            // Set on completion, so the wait below sees the whole worker run end, not just its
            // queueing.
            backupWorker.RunWorkerCompleted += delegate { done = true; };

            // The 10800th tick queues backupWorker; DispatchJobs runs it. BackupDatabaseAndPrune backs up only the
            // fixed servers it names, so for this one it returns at once.
            Harness.On(main, () =>
            {
                // 10800 ticks is 3 × 3600; starting at 10799 makes the next tick queue the backup.
                typeof(RENVERA.MainForm).GetField("backupTicks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(main, 10799);
                Harness.Field<System.Windows.Forms.Timer>(main, "refreshTimer").Start();
            });
            // The worker must have completed and also left the form's worker list, so a later run
            // can be queued again.
            Until(() => done && !(bool)Harness.On(main, () => Harness.Call(main, "HasWorker", backupWorker)));
            Close(main, ui);
        }

        [Fact]
        public void TheChatPanelListsTheStaff()
        {
            SqlConnection conn = NewShop();
            Harness.UiThread ui;
            // An offline start skips sign-in, so the panel is filled once the ads panel's start
            // flag is set.
            RENVERA.MainForm main = Start(conn, true, out ui);

            Until(() => AdsPanel.AdsPanel.is_start_finished);
            Chat_Staffs.Chat_Pin chat = Harness.Field<Chat_Staffs.Chat_Pin>(main, "chatPinPanel");
            ListBox staff = Harness.Field<ListBox>(chat, "staffList");
            // Both users from NewShop, in insertion order, read on the UI thread.
            Assert.Equal(new[] { "ann", "bob" }, Harness.On(main, () => new[] { staff.Items[0].ToString(), staff.Items[1].ToString() }));
            Close(main, ui);
        }

        [Fact]
        public void AnOfflineStartSellsFromTheCachesAnOnlineLoadWrote()
        {
            SqlConnection conn = NewShop();
            // One product with one barcode and 10 in stock in warehouse 1, enough for the offline
            // sale below.
            Harness.Exec(conn, "insert into product (name, price, mul_qty) values ('Milk', 1500, 1)");
            Harness.Exec(conn, "insert into product_barcode (barcode, product_id) values ('1001', 1)");
            Harness.Exec(conn, "insert into stock_move (product_id, warehouse_id, qty_in, qty_out) values (1, 1, 10, 0)");
            Harness.UiThread ui;
            RENVERA.MainForm main = Harness.StartMainForm(conn, "ann", "pw", out ui);
            string items = Harness.Field<string>(main, "itemCachePath");
            string barcodes = Harness.Field<string>(main, "barcodeCachePath");
            // Removed first, so the caches existing later proves the refresh wrote them.
            File.Delete(items);
            File.Delete(barcodes);
            // The barcode cache's folder, as the installation has it.
            Directory.CreateDirectory(Path.GetDirectoryName(barcodes));
            // The start-up's tail that the sale window needs (it ends at the hidden permission query before it),
            // then the cashier presses refresh, which loads stock and barcodes and writes the caches.
            Harness.On(main, () =>
            {
                Harness.Call(main, "BuildColumns");
                Harness.Call(main, "ClearOrder");
            });
            Harness.Post(main, () => Harness.Field<Button>(main, "refreshButton").PerformClick());
            // The caches exist and the loading window is gone only after the refresh has ended.
            Until(() => File.Exists(items) && File.Exists(barcodes) && !Harness.OpenForms().Exists(f => f is FLoadingForm && f.Visible));
            Close(main, ui);

            // Offline: no sign-in, no connection; stock and barcodes come from the caches.
            AdsPanel.AdsPanel.is_start_finished = false;
            // A null connection and offline mode, so stock and barcodes can only come from the
            // cache files.
            main = Start(null, true, out ui);
            Until(() => AdsPanel.AdsPanel.is_start_finished);
            Assert.Empty(Harness.OpenForms().FindAll(f => f is StartupForm));
            // Typing a known barcode also runs the name look-up, which filters the item table by a hidden name and
            // throws (kept in ui.Error) before it sets the quantity: the cashier types 1, and Enter sells the item.
            DevExpress.XtraEditors.TextEdit box = Harness.Field<DevExpress.XtraEditors.TextEdit>(main, "barcodeEdit");
            Harness.Post(box, () => box.Text = "1001");
            // Posted after the text so it runs after the look-up has thrown; the quantity the
            // look-up would set is set here instead.
            Harness.Post(box, () => Harness.Field<DevExpress.XtraEditors.CalcEdit>(main, "quantityEdit").Value = 1);
            // OnKeyDown is protected, so Enter is raised through reflection on the barcode box.
            Harness.Post(box, () => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) }));
            DataTable basket = Harness.Field<DataTable>(main, "itemsTable");
            // One basket row carrying the typed barcode shows the sale used the cached barcode and
            // stock.
            Until(() => Harness.On(main, () => basket.Rows.Count) == 1);
            Assert.Equal("1001", Harness.On(main, () => basket.Rows[0]["barcode"].ToString()));
            Close(main, ui);
        }
    }
}
