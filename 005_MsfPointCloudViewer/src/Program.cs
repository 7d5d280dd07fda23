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
            AppHub.MainWindow = new MainView();
            Application.Run(AppHub.MainWindow);
        }
    }
}
