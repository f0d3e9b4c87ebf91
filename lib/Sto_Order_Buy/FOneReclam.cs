// Sto_Order_Buy.FOneReclam: the program only creates it ahead of time (MainForm.UpdatesAndBaskets.cs
// CreateOrderForms) and never shows it, so it is a bare module form.
using PluginInterface;

namespace Sto_Order_Buy
{
    public class FOneReclam : FormPlugin
    {
    }
}
