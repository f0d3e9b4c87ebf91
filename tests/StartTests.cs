// The program's own start: RENVERA.Program.Main shows the activation splash, which runs its connection and
// licence steps to their end; closing the splash ends the program.
using System.Reflection;
using System.Windows.Forms;
using PluginInterface;
using Xunit;

namespace Pos.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartEndsAtTheActivationSplashAndClosingItEndsTheProgram()
        {
            MethodInfo main = typeof(RENVERA.MainForm).Assembly.GetType("RENVERA.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Harness.UiThread ui = new Harness.UiThread(() => main.Invoke(null, null));

            ActivationForm splash = (ActivationForm)Harness.WaitForForm(f => f is ActivationForm);
            // Its config file can't be read, so the connection fails and the splash offers the password fallback.
            Harness.Answer(Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm"), DialogResult.Yes);
            Form prompt = Harness.WaitForForm(f => f is FPasswordPromt);
            Harness.Post(prompt, () => prompt.AcceptButton.PerformClick());
            // With no database the prompt accepts no password.
            Harness.Answer(Harness.WaitForForm(f => f.GetType().Name == "MessageBoxForm"), DialogResult.OK);
            Harness.Answer(prompt, DialogResult.Cancel);

            Harness.On(splash, () => splash.Close());
            Assert.True(ui.Join(30000));
            Assert.Null(ui.Error);
            Assert.False(splash.passwordAccepted);
            Assert.DoesNotContain(Harness.OpenForms(), f => f is RENVERA.MainForm);
        }
    }
}
