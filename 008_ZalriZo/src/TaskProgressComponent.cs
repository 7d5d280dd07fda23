/*
 * Drives a status-bar label and progress bar from an ExportWorker in response to application
 * notifications. The constructor registers the component with the container and subscribes to the
 * worker's events and to AppState2.Notified. Opening a project or changing edit mode may start the
 * worker, closing a project or a cancel request stops it, and completion hides the bar and raises
 * ExportCompleted. StatusLabel and ProgressBar must be assigned before the first notification that
 * uses them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

#pragma warning disable
/// <summary>
/// Class TaskProgressComponent.
/// </summary>
internal partial class TaskProgressComponent : Component
{
	/// <summary>
	/// Set once Dispose has run; it makes later Dispose calls return at once and makes a completion
	/// callback that arrives after disposal do nothing.
	/// </summary>
	private bool m_flag;
	private ToolStripLabel statusText;
	private ToolStripProgressBar toolStripProgressBar;
	private readonly ExportWorker m_progressEngine = new ExportWorker();

	#region ### open method ###
	/// <summary>
	/// constructor
	/// </summary>
	public TaskProgressComponent(IContainer container)
	{
		container.Add(this);
		m_progressEngine.ProgressChanged +=
				new EventHandler<ProgressChangedEventArgs>(progressEngine_ProgressChanged);
		m_progressEngine.Completed +=
				new EventHandler<RunWorkerCompletedEventArgs>(progressEngine_RunWorkerCompleted);
		// The handler on the shared AppState2.Notified is removed in Dispose, so the event
		// does not keep this component reachable afterwards.
		AppState2.Notified +=
				new EventHandler<ValueChangedEventArgs>(
				TaskProgressComponent_Notified);
	}

	/// <summary>
	/// 进行状况消息文本指定
	/// </summary>
	public ToolStripLabel StatusLabel
	{
		get { return this.statusText;}
		set { this.statusText = value;}
	}

	/// <summary>
	/// 指定进行状况的ProgressBar
	/// </summary>
	public ToolStripProgressBar ProgressBar
	{
		get { return this.toolStripProgressBar;}
		set { this.toolStripProgressBar = value;}
	}
	#endregion //open methods

	/// <summary>
	/// 释放资源用
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// 对象释放中
		if (this.m_flag)
		{
			return;
		}

		// 如果有释放指定
		if (disposing)
		{
			// 托管资源的释放
			AppState2.Notified -=
					new EventHandler<ValueChangedEventArgs>(
					TaskProgressComponent_Notified);
			this.m_progressEngine.Dispose();
		}

		// 对象释放终了
		this.m_flag = true;
		base.Dispose(disposing);
	}

	/// <summary>
	/// TaskProgressComponent_Notified
	/// </summary>
	private void TaskProgressComponent_Notified(
			object sender, ValueChangedEventArgs e)
	{
		switch (e.Source)
		{
			case AppEvent.ProjectOpened:
			case AppEvent.EditModeChanged:
			{
				// 待机
				open();
				break;
			}
			case AppEvent.ProjectClosing:
			case AppEvent.ProjectClosed:
			{
				// 消除
				close();
				break;
			}
			// Cancel is requested whatever the worker's state, whereas close() checks IsBusy
			// first.
			case AppEvent.TaskCancelRequested:
			{
				// 停止异步的执行
				this.m_progressEngine.Cancel();
				break;
			}
		}
	}

	/// <summary>
	/// 打开对话框
	/// </summary>
	private void open()
	{
		EditMode mode = AppState2.Locale.Mode;

		// The worker starts only in Export mode, and only when the file named by resource entry
		// 37231 exists in the data folder; otherwise the label and the bar are left as they are.
		if (mode == EditMode.Export)
		{
			bool fileExist = File.Exists(Path.Combine(
				AppState2.Locale.DataFolder,
				ResourceStrings.GetString(37231)));

			if (fileExist)
			{
				this.StatusLabel.Text =
					ZalriZo.Properties.Resources.LoadingMessage;

				this.ProgressBar.Visible = true;

				// 执行设置
				this.m_progressEngine.Start(
				AppState2.Locale.DataFolder);
			}
		}
	}

	/// <summary>
	/// 关闭对话框
	/// </summary>
	private void close()
	{
		// 执行中的情况
		if (this.m_progressEngine.IsBusy)
		{
			// 消除
			this.ProgressBar.Visible = false;

			// 停止异步的执行
			this.m_progressEngine.Cancel();
		}
	}

	/// <summary>
	/// 处理完成
	/// </summary>
	private void progressEngine_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		// 对象释放终了的场合无处理
		if (this.m_flag)
		{
			return;
		}

		// The event arguments are not inspected, so the bar is hidden and ExportCompleted is
		// raised for any completion the worker reports.
		this.ProgressBar.Visible = false;

		AppState2.RaiseNotified(this,
				AppEvent.ExportCompleted, null);
	}
}
