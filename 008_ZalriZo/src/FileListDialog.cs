/*
 * Shows a modal list of folder names and reports the one the user picks. The constructor fills a
 * single-column, read-only grid with the last path segment of each input and selects the first
 * row. A double-click or the apply button copies the current row's cell text into SelectedItem,
 * sets DialogResult to OK and closes the form, so callers read SelectedItem after ShowDialog
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1Themes;

#pragma warning disable
/// <summary>
/// 文件列表选择窗体
/// </summary>
internal class FileListDialog : ActivationAwareForm
{
	private string m_strSelectedDirectory;
	private IContainer components;
	private C1ThemeController themeController;
	private C1Button applyButton;
	private C1Button cancelButton;
	private OpenFileDialog openFileDialog;
	private C1.Win.C1FlexGrid.C1FlexGrid inputFoldersPath;

	#region ### open method ###

	/// <summary>
	/// 生成者
	/// </summary>
	internal FileListDialog()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// 构造
	/// </summary>
	internal FileListDialog(IEnumerable<string> inputFoldersPath):
		this()
	{
		// 显示文件文件夹
		foreach (string folderPath in inputFoldersPath)
		{
			// Only the final path segment is stored, so SelectedItem later returns a name such as
			// "run01" for an input of "C:\data\run01", not the full path.
			this.inputFoldersPath.AddItem(Path.GetFileName(folderPath));
		}

		// 选中第一个
		this.inputFoldersPath.Row=0;
	}

	/// <summary>
	/// 取得选择的项目
	/// </summary>
	internal string SelectedItem
	{
		// Stays null until a row is chosen by double-click or by the apply button.
		get { return m_strSelectedDirectory;}
		private set { m_strSelectedDirectory = value; }
	}
	#endregion // open methods

	#region ### event handling ###
	/// <summary>
	/// 鼠标双击设置
	/// </summary>
	private void inputFoldersPath_BeforeDoubleClick(
		object sender, C1.Win.C1FlexGrid.BeforeMouseDownEventArgs e)
	{
		// 如果选择了行
		if (this.inputFoldersPath.Row >= 0)
		{
			// 把这一行的文件文件夹做为参数
			object tempPath = this.inputFoldersPath[
				this.inputFoldersPath.Row, 0];
			this.m_strSelectedDirectory = (tempPath == null) ? null :
				tempPath.ToString();

			// 设置OK
			this.DialogResult = DialogResult.OK;

			// After this branch, the grid's own double-click processing is cancelled in every
			// case, even when no row is current.
			this.Close();
		}

		// 消除在C1FlexGird的双击处理
		e.Cancel = true;
	}

	/// <summary>
	/// OK按钮设置
	/// </summary>
	private void applyButton_Click(object sender, EventArgs e)
	{
		// 若选择1行的情况
		if (this.inputFoldersPath.Row >= 0)
		{
			// 把这一行的文件文件夹做为参数
			this.m_strSelectedDirectory =
				this.inputFoldersPath[this.inputFoldersPath.Row, 0]?.ToString();

			// 设置OK
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
	#endregion // event handling

	/// <summary>
	/// 释放资源
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FileListDialog));
		this.themeController = new C1ThemeController();
		this.applyButton = new C1Button();
		this.cancelButton = new C1Button();
		this.inputFoldersPath = new C1.Win.C1FlexGrid.C1FlexGrid();
		this.openFileDialog = new OpenFileDialog();
		((ISupportInitialize)(this.themeController)).BeginInit();
		((ISupportInitialize)(this.applyButton)).BeginInit();
		((ISupportInitialize)(this.cancelButton)).BeginInit();
		((ISupportInitialize)(this.inputFoldersPath)).BeginInit();
		this.SuspendLayout();
		// 
		// applyButton
		// 
		this.applyButton.DialogResult = DialogResult.OK;
		resources.ApplyResources(this.applyButton, ResourceStrings.GetString(33074));
		this.applyButton.Name = ResourceStrings.GetString(33074);
		this.themeController.SetTheme(this.applyButton, ResourceStrings.GetString(33035));
		this.applyButton.UseVisualStyleBackColor = true;
		this.applyButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
		this.applyButton.Click += new EventHandler(this.applyButton_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.DialogResult = DialogResult.Cancel;
		resources.ApplyResources(this.cancelButton, ResourceStrings.GetString(33025));
		this.cancelButton.Name = ResourceStrings.GetString(33025);
		this.themeController.SetTheme(this.cancelButton, ResourceStrings.GetString(33035));
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
		// 
		// inputFoldersPath
		// 
		this.inputFoldersPath.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
		this.inputFoldersPath.AllowEditing = false;
		this.inputFoldersPath.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
		this.inputFoldersPath.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
		resources.ApplyResources(this.inputFoldersPath, ResourceStrings.GetString(37294));
		this.inputFoldersPath.ExtendLastCol = true;
		this.inputFoldersPath.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
		this.inputFoldersPath.Name = ResourceStrings.GetString(37294);
		this.inputFoldersPath.Rows.Count = 0;
		this.inputFoldersPath.Rows.DefaultSize = 22;
		this.inputFoldersPath.Rows.Fixed = 0;
		this.inputFoldersPath.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
		this.inputFoldersPath.StyleInfo = resources.GetString(ResourceStrings.GetString(37284));
		this.themeController.SetTheme(this.inputFoldersPath, ResourceStrings.GetString(33035));
		this.inputFoldersPath.BeforeDoubleClick += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.inputFoldersPath_BeforeDoubleClick);
		// 
		// openFileDialog
		// 
		this.openFileDialog.DefaultExt = ResourceStrings.GetString(38803);
		resources.ApplyResources(this.openFileDialog, ResourceStrings.GetString(37296));
		this.openFileDialog.RestoreDirectory = true;
		// 
		// FileListDialog
		// 
		this.AcceptButton = this.applyButton;
		resources.ApplyResources(this, ResourceStrings.GetString(32976));
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.cancelButton;
		this.Controls.Add(this.inputFoldersPath);
		this.Controls.Add(this.applyButton);
		this.Controls.Add(this.cancelButton);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(37251);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.themeController.SetTheme(this, ResourceStrings.GetString(33035));
		((ISupportInitialize)(this.themeController)).EndInit();
		((ISupportInitialize)(this.applyButton)).EndInit();
		((ISupportInitialize)(this.cancelButton)).EndInit();
		((ISupportInitialize)(this.inputFoldersPath)).EndInit();
		this.ResumeLayout(false);
	}
}
