using System;
using System.Windows.Forms;

namespace MsfPointCloudViewer
{
    internal static class Program
    {
        /// <summary>
        /// Starts the viewer with its main view.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // An exception out of a handler is shown in the error dialog and the program goes on.
            Application.ThreadException += TelneTo.UI.ErrorDialog.Show;
            AppHub.MainWindow = new MainView();
            Application.Run(AppHub.MainWindow);
            Application.ThreadException -= TelneTo.UI.ErrorDialog.Show;
        }
    }
}
