using System.Threading;
using System.Windows.Forms;

namespace TelneTo.UI
{
    /// <summary>
    /// The programs' answer to an exception out of a handler: it is shown in the host's error
    /// dialog and the program goes on; Abort ends it. The dialog is posted, as Mono ends the
    /// program on an exception raised while a ThreadException handler still runs; Mono's event is
    /// shared by all threads, so a program removes the handler again when its run ends.
    /// </summary>
    public static class ErrorDialog
    {
        public static void Show(object sender, ThreadExceptionEventArgs e)
        {
            SynchronizationContext.Current.Post(state =>
            {
                using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
                {
                    if (dialog.ShowDialog() == DialogResult.Abort)
                        Application.Exit();
                }
            }, null);
        }
    }
}
