// Test harness: takes the SQL Server stand-in that scripts/test.sh started (or starts one), and drives the program's
// windows on their own STA thread the way a user would (find the open window, set its fields, click, answer its dialogs).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pos.Tests
{
    public static class Harness
    {
        static Process server;
        static int port;

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Pos.slnx")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                return dir;
            }
        }

        /// <summary>The connection string of a new, empty catalog on the SQL Server stand-in.</summary>
        public static string NewCatalog()
        {
            lock (typeof(Harness))
            {
                // scripts/test.sh starts one stand-in for the whole run and ends it; only a test run on its own starts one here.
                if (port == 0 && Environment.GetEnvironmentVariable("POS_TEST_SQL_PORT") != null)
                {
                    port = int.Parse(Environment.GetEnvironmentVariable("POS_TEST_SQL_PORT"));
                }
                if (port == 0)
                {
                    string data = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N"));
                    ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Root, "stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll") + "\" 0 \"" + data + "\"");
                    info.UseShellExecute = false;
                    info.RedirectStandardOutput = true;
                    server = Process.Start(info);
                    string line = server.StandardOutput.ReadLine();
                    port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch { } };
                }
            }
            return "Data Source=127.0.0.1," + port + ";Initial Catalog=t" + Guid.NewGuid().ToString("N") + ";User ID=sa;Password=pos;Persist Security Info=True";
        }

        public static SqlConnection Open(string connectionString)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            return conn;
        }

        public static void Exec(SqlConnection conn, string sql, params object[] values)
        {
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                }
                cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(SqlConnection conn, string sql, params object[] values)
        {
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                }
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Runs body on a new STA thread (a UI thread of its own); errors it throws are kept for Join.</summary>
        public sealed class UiThread
        {
            public Exception Error;
            readonly Thread thread;

            public UiThread(Action body)
            {
                thread = new Thread(() =>
                {
                    Application.ThreadException += (s, e) => { Error = Error ?? e.Exception; };
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        Error = Error ?? e;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }

            public bool Join(int milliseconds)
            {
                return thread.Join(milliseconds);
            }
        }

        /// <summary>Waits until an open window matches, and returns it.</summary>
        public static Form WaitForForm(Func<Form, bool> match, int milliseconds = 30000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                foreach (Form form in OpenForms())
                {
                    if (form.Visible && match(form))
                    {
                        return form;
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no such window; open: " + string.Join(", ", OpenForms().ConvertAll(f => f.GetType().Name + " '" + f.Text + "'")));
        }

        public static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            try
            {
                foreach (Form form in Application.OpenForms)
                {
                    forms.Add(form);
                }
            }
            catch (InvalidOperationException)
            {
            }
            return forms;
        }

        /// <summary>
        /// Starts the main sale window behind the licence the way RENVERA.Program hands it on (its connection, the
        /// shared connection, online mode), signs in as user, and returns the window once its start-up has run.
        /// </summary>
        public static RENVERA.MainForm StartMainForm(SqlConnection conn, string user, string password, out UiThread ui)
        {
            RENVERA.MainForm main = null;
            bool started = false;
            ui = new UiThread(() =>
            {
                main = new RENVERA.MainForm();
                // Runs after the program's own Shown handler (OnFormShown) has returned, however it ended.
                main.Shown += delegate { started = true; };
                main.Conn = conn;
                PluginInterface.FormPlugin.DBRes.conn = conn;
                main.WriteOfflineMode(false);
                Application.Run(main);
            });
            Form signIn = WaitForForm(f => f is StartupForm);
            On(signIn, () =>
            {
                Field<Control>(signIn, "nameCombo").Text = user;
                Field<Control>(signIn, "passwordEdit").Text = password;
            });
            Post(signIn, () => Field<Button>(signIn, "loginButton").PerformClick());
            Stopwatch watch = Stopwatch.StartNew();
            while (!started && watch.ElapsedMilliseconds < 60000 && ui.Error == null)
            {
                AnswerMessages();
                Thread.Sleep(100);
            }
            return main;
        }

        /// <summary>A catalog with a cashier (ann/pw), two products with barcodes 1001 and 1002 and stock in warehouse 1.</summary>
        public static SqlConnection Shop()
        {
            SqlConnection conn = Open(NewCatalog());
            Exec(conn, "insert into users (user_name, password, role_id) values ('ann', 'pw', 1)");
            Exec(conn, "insert into tWarehouse (name) values ('main')");
            Exec(conn, "insert into product (name, price, mul_qty, orlogo, vat_rate) values ('Сүү', 1500, 1, 1, 10), ('Талх', 2500, 1, 1, 10)");
            Exec(conn, "insert into product_barcode (barcode, product_id) values ('1001', 1), ('1002', 2)");
            Exec(conn, "insert into stock_move (product_id, warehouse_id, qty_in, qty_out) values (1, 1, 10, 0), (2, 1, 5, 0)");
            PluginInterface.FormPlugin.DefaultSettings.active_warehouse_id = 1;
            return conn;
        }

        /// <summary>
        /// Signs in as ann, then runs the two steps of the start-up's tail that the basket needs: the start-up itself
        /// ends at its hidden permission query (MainForm.Startup.cs), before BuildColumns and ClearOrder. Then the cashier
        /// presses refresh, which loads the stock and the barcodes.
        /// </summary>
        public static RENVERA.MainForm OpenSaleWindow(SqlConnection conn, out UiThread ui)
        {
            RENVERA.MainForm main = StartMainForm(conn, "ann", "pw", out ui);
            AnswerMessages();
            On(main, () =>
            {
                Call(main, "BuildColumns");
                Call(main, "ClearOrder");
                Field<Button>(main, "refreshButton").PerformClick();
            });
            return main;
        }

        /// <summary>The texts of the message boxes AnswerMessages closed.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Closes every open message box with its first button, keeping its text in Messages.</summary>
        public static void AnswerMessages()
        {
            foreach (Form form in OpenForms())
            {
                if (form.Visible && form.GetType().Name == "MessageBoxForm")
                {
                    lock (Messages)
                    {
                        Messages.Add(Field<string>(form, "msgbox_text"));
                    }
                    form.Invoke((Action)(() => Buttons(form)[0].PerformClick()));
                }
            }
        }

        /// <summary>Clicks the window's button that gives result (a message box's Yes, No, OK…), without waiting.</summary>
        public static void Answer(Form form, DialogResult result)
        {
            Post(form, () =>
            {
                foreach (Button button in Buttons(form))
                {
                    if (button.DialogResult == result)
                    {
                        button.PerformClick();
                        return;
                    }
                }
                form.DialogResult = result;
            });
        }

        static List<Button> Buttons(Control parent)
        {
            List<Button> buttons = new List<Button>();
            foreach (Control control in parent.Controls)
            {
                if (control is Button)
                {
                    buttons.Add((Button)control);
                }
                buttons.AddRange(Buttons(control));
            }
            return buttons;
        }

        /// <summary>Starts action on the window's own thread without waiting (for a click that opens a modal window).</summary>
        public static void Post(Control control, Action action)
        {
            control.BeginInvoke(action);
        }

        /// <summary>Runs action on the window's own thread.</summary>
        public static void On(Control control, Action action)
        {
            control.Invoke(action);
        }

        public static T On<T>(Control control, Func<T> func)
        {
            return (T)control.Invoke(func);
        }

        /// <summary>A private or public field or property of the program's own classes, read by its name.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
                PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (property != null)
                {
                    return (T)property.GetValue(owner, null);
                }
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        /// <summary>Calls a private method of the program's own classes by its name.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            foreach (MethodInfo method in owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    return method.Invoke(owner, args);
                }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }
    }
}
