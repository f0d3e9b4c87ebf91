/*
 * The program sets the UI culture and shows an activation dialog first. If that dialog does not
 * return OK, the program closes any open shared database connection and exits. Otherwise it hands
 * the dialog's connection and authentication flag to the home form and runs the message loop on
 * that form.
 */
using System;
using System.Windows.Forms;
using PluginInterface;

static class Program
{
    /// <summary>
    /// Үндсэн програм.
    /// </summary>
    [STAThread]
    static void Main()
    {

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        _static._Culture("mn-MN", System.Reflection.Assembly.GetAssembly(typeof(RENVERA._resource)));

        ActivationForm splash = new ActivationForm();
        if (splash.ShowDialog() != DialogResult.OK)
        {
            splash.Dispose();
            // Cleanup runs only when the shared connection exists and is not already closed. Any
            // exception raised while closing is swallowed, so the exit always goes ahead.
            if (FormPlugin.DBRes.conn != null && FormPlugin.DBRes.conn.State != System.Data.ConnectionState.Closed)
            {
                try
                {
                    FormPlugin.DBRes.conn.Close();
                    FormPlugin.DBRes.conn.Dispose();

                    splash.Conn.Close();
                    splash.Conn.Dispose();
                }
                catch
                {
                }
            }
            Application.ExitThread();
            Application.Exit();
            return;
        }
        HomeForm mainForm = new HomeForm();

        // Conn and UserAuthenticated are read from the dialog before it is disposed.
        mainForm.Conn = splash.Conn;
        // The UserAuthenticated flag is passed to SetOfflineMode.
        mainForm.SetOfflineMode(splash.UserAuthenticated);
        splash.Dispose();

        Application.Run(mainForm);
    }

}
