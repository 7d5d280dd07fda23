/*
 * Base window for interactive commands driven by a command stack. ExitCommand pops the command,
 * Pause hides and disables the window and later restores it, and Exit detaches the view, runs the
 * OnExit hook and clears IsRunning. Subclasses react through the virtual On* hooks and
 * SendMessage, and view mouse enter and leave reach them only while not paused. Closing is routed
 * through ExitCommand rather than Form.Close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MsfView;

using CommandRegistry = CommandStack;
using INamedElement = IHostApplication;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdForm : Form, INamedElement {
		#region Fields

		/// <summary>
		/// Static, so one remembered position is shared by every command window that keeps its
		/// location.
		/// </summary>
		private static Point sm_lastLocation;
		private bool m_keepLocation;
		private bool m_isRunning;
		private bool m_isPausing;
		private CommandRegistry m_commandManager;
		private string m_statusLabel;
		private int m_progress;
		private GLView m_view;

		#endregion Fields

		#region Properties

		[Browsable(false)]
		public bool IsRunning {
			get { return m_isRunning; }
			set { m_isRunning = value; }
		}

		[Browsable(false)]
		public bool IsPausing {
			get { return m_isPausing; }
			set { m_isPausing = value; }
		}

		[Browsable(false)]
		public CommandRegistry CommandManager {
			get { return m_commandManager; }
			set { m_commandManager = value; }
		}

		[Browsable(false)]
		internal string StatusLabel {
			get { return m_statusLabel; }
			set { m_statusLabel = value; }
		}

		[Browsable(false)]
		internal int Progress {
			get { return m_progress; }
			set { m_progress = value; }
		}

		[Browsable(false)]
		internal GLView View {
			get { return m_view; }
			private set { m_view = value; }
		}

		string INamedElement.Name {
			get { return Name; }
			set { Name = value; }
		}

		#endregion Properties

		#region Constructor

		public CmdForm() {
		}

		#endregion Constructor

		#region Methods

		public void ExitCommand() {
			CommandManager.PopCommand();
		}

		/// <summary>
		/// The hook runs before the window changes state, and a remembered location is applied
		/// before the window is shown again. View must be set, since the overlay is redrawn at the
		/// end.
		/// </summary>
		public void Pause(bool isPausing) {
			IsPausing = isPausing;
			OnPause();
			if (!isPausing && m_keepLocation)
				Location = sm_lastLocation;
			Enabled = !isPausing;
			Visible = !isPausing;
			View.DrawOverlay();
		}

		public void Exit() {
			DetachView();
			OnExit();
			IsRunning = false;
		}

		/// <summary>
		/// Hides Form.Close only for calls made through a CmdForm reference. Through a Form
		/// reference the base Close still runs and reaches OnFormClosing below.
		/// </summary>
		public new void Close() {
			throw new InvalidOperationException("Use ExitCommand to close a command window.");
		}

		public virtual object SendMessage(string messageName, object param) {
			return OnMessage(messageName, param);
		}

		protected override void OnMove(EventArgs e) {
			base.OnMove(e);
			if (m_keepLocation)
				sm_lastLocation = Location;
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// A user close is cancelled and turned into ExitCommand; any other reason closes
			// normally.
			if (e.CloseReason == CloseReason.UserClosing) {
				e.Cancel = true;
				ExitCommand();
				return;
			}
			base.OnFormClosing(e);
		}

		protected virtual void OnStart() {
		}

		protected virtual void OnExit() {
		}

		protected virtual void OnPause() {
		}

		protected virtual object OnMessage(string messageName, object param) {
			return null;
		}

		protected virtual void OnViewMouseEnter() {
		}

		protected virtual void OnViewMouseLeave() {
		}

		private void View_MouseEnter(object sender, EventArgs e) {
			if (!IsPausing)
				OnViewMouseEnter();
		}

		private void View_MouseLeave(object sender, EventArgs e) {
			if (!IsPausing)
				OnViewMouseLeave();
		}

		#endregion Methods
	}
}
