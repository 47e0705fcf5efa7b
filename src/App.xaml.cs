using System.Windows;

namespace PB2PC
{
    /// <summary>
    /// Starts the wizard with MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
