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
            // An exception out of a handler is shown in the host's error dialog and the viewer goes
            // on; Abort ends it. The dialog is posted, as Mono ends the program on an exception
            // raised while a ThreadException handler still runs; Mono's event is shared by all
            // threads, so the handler is removed again when the viewer's run ends.
            System.Threading.ThreadExceptionEventHandler showError = (sender, e) => System.Threading.SynchronizationContext.Current.Post(state =>
            {
                using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
                {
                    if (dialog.ShowDialog() == DialogResult.Abort)
                        Application.Exit();
                }
            }, null);
            Application.ThreadException += showError;
            AppHub.MainWindow = new MainView();
            Application.Run(AppHub.MainWindow);
            Application.ThreadException -= showError;
        }
    }
}
