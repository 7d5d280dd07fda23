using System.Windows.Forms;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdForm {
		/// <summary>
		/// Attaches the command to the main view, runs OnStart and shows the command window.
		/// </summary>
		public void Start() {
			IsRunning = true;
			View = AppHub.MainWindow.GLView;
			View.MouseEnter += View_MouseEnter;
			View.MouseLeave += View_MouseLeave;
			OnStart();
			Show(AppHub.MainWindow);
			View.DrawOverlay();
		}

		/// <summary>
		/// Detaches the command from the view and hides its window.
		/// </summary>
		private void DetachView() {
			View.MouseEnter -= View_MouseEnter;
			View.MouseLeave -= View_MouseLeave;
			Hide();
			View.DrawOverlay();
		}
	}
}
