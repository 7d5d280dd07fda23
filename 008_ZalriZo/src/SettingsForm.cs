/*
 * Edits the session's drag, cache-size and background-map folder settings and the display's eight
 * timeline colors. The constructor copies the current values from AppState2.Session and
 * AppState2.Locale.Display into the controls. Nothing is written back until the apply button's
 * handler runs, which stores changed values, raises one notification per changed group, and then
 * raises SettingsApplied. The cancel button has no handler, so closing the form with it leaves all
 * settings untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1Themes;

#pragma warning disable
/// <summary>
/// 설정 화면
/// </summary>
internal partial class SettingsForm : ActivationAwareForm
{
	private IContainer components;
	private C1ThemeController _theme_controller;
	private C1Button _apply_button;
	private C1Button _cancel_button;
	private Label _draw_points_vbo_size_label;
	private Label _vbo_cache_size_label;
	private Label _mem_cache_size_label;
	private C1Button _folder_open_button;
	private Label _back_map_folder_path;
	private GroupBox _back_map_folder_group;
	private FolderBrowserDialog _back_map_folder_browser_dialog;
	private GroupBox _timeline_color_group;
	private GroupBox _cache_group;
	private TableLayoutPanel _cache_table;
	private C1Button _folder_reset_button;
	private GroupBox _drag_group;

	#region ### open method ###

	/// <summary>
	/// 생성자
	/// </summary>
	internal SettingsForm()
	{
		this.InitializeComponent();

		// 설정정보 받기
		Settings2 setting_info = AppState2.Session;
		DisplaySettings common = AppState2.Locale.Display;

		// dispay
		_enable_lr_drag_check.Checked = setting_info.EnableLrDrag;

		// Each of these spin inputs is limited to 32 through 999999 by the settings made in
		// InitializeComponent.
		_draw_points_vbo_size.Value = setting_info.DrawPointsVboSize;
		_vbo_cache_size.Value = setting_info.VboCacheSize;
		_mem_cache_size.Value = setting_info.MemCacheSize;

		_timeline1_color.SelectedColor = common.Timeline1Color;
		_timeline2_color.SelectedColor = common.Timeline2Color;
		_timeline3_color.SelectedColor = common.Timeline3Color;
		_timeline4_color.SelectedColor = common.Timeline4Color;
		_timeline5_color.SelectedColor = common.Timeline5Color;
		_timeline6_color.SelectedColor = common.Timeline6Color;
		_timeline7_color.SelectedColor = common.Timeline7Color;
		_timeline8_color.SelectedColor = common.Timeline8Color;

		// An empty folder string shows as an empty label, which is the same state the reset button
		// produces.
		_back_map_folder_path.Text = setting_info.BackMapFolder;
	}
	#endregion // constructor

	#region ### event handling ###
	private void _BACK_MAP_FOLDER_OPEN_BUTTON_CLICK(object sender, EventArgs e)
	{
		if (_back_map_folder_browser_dialog.ShowDialog(this) ==
			System.Windows.Forms.DialogResult.OK)
		{
			// Only the label changes here; the chosen path reaches the session settings when the
			// apply handler compares it with the stored value.
			_back_map_folder_path.Text =
					_back_map_folder_browser_dialog.SelectedPath;
		}
	}
	private void _FOLDER_RESET_BUTTON_CLICk(object sender, EventArgs e)
	{
		// Clearing to an empty string makes apply treat the folder as changed whenever a folder
		// was stored, which raises BackMapFolderChanged.
		_back_map_folder_path.Text = string.Empty;
	}

	/// <summary>
	/// 설정을 적용한다
	/// </summary>
	private void _APPLY_BUTTON_CLICK(object sender, EventArgs e)
	{
		// 최초 설정정보 받기
		Settings2 item = AppState2.Session;

		// 공통설정 정보 받기
		DisplaySettings common = AppState2.Locale.Display;

		if (item.EnableLrDrag != 
			this._enable_lr_drag_check.Checked)
		{
			item.EnableLrDrag = _enable_lr_drag_check.Checked;
			AppState2.RaiseNotified(this, AppEvent.LrDragSettingChanged, null);
		}

		// The three cache sizes are handled as one group: if only MemCacheSize goes from 48 to 64,
		// all three are assigned and a single CacheSizeChanged is raised.
		if (item.DrawPointsVboSize != this._draw_points_vbo_size.Value ||
			item.VboCacheSize != this._vbo_cache_size.Value ||
			item.MemCacheSize != this._mem_cache_size.Value)
		{
			item.DrawPointsVboSize = this._draw_points_vbo_size.Value;
			item.VboCacheSize = this._vbo_cache_size.Value;
			item.MemCacheSize = this._mem_cache_size.Value;
			AppState2.RaiseNotified(this, AppEvent.CacheSizeChanged, null);
		}

		// Plain string inequality decides whether the folder changed, so reselecting the identical
		// path raises nothing.
		if (item.BackMapFolder != this._back_map_folder_path.Text)
		{
			item.BackMapFolder = this._back_map_folder_path.Text;
			AppState2.RaiseNotified(this, AppEvent.BackMapFolderChanged, null);
		}

		// Display setup
		// timeline colors
		common.Timeline1Color = this._timeline1_color.SelectedColor;
		common.Timeline2Color = this._timeline2_color.SelectedColor;
		common.Timeline3Color = this._timeline3_color.SelectedColor;
		common.Timeline4Color = this._timeline4_color.SelectedColor;
		common.Timeline5Color = this._timeline5_color.SelectedColor;
		common.Timeline6Color = this._timeline6_color.SelectedColor;
		common.Timeline7Color = this._timeline7_color.SelectedColor;
		common.Timeline8Color = this._timeline8_color.SelectedColor;

		// Raised last and on every apply, after all values and colors are stored, so its handlers
		// see the complete new state; the timeline colors, written above without any comparison,
		// are announced only by this event.
		AppState2.RaiseNotified(this, AppEvent.SettingsApplied, null);
	}
	#endregion

	/// <summary>
	/// 사용 중인 리소스를 해제한다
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
		ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
		this._theme_controller = new C1ThemeController();
		this._apply_button = new C1Button();
		this._cancel_button = new C1Button();
		this._draw_points_vbo_size_label = new Label();
		this._vbo_cache_size_label = new Label();
		this._mem_cache_size_label = new Label();
		this._folder_open_button = new C1Button();
		this._back_map_folder_path = new Label();
		this._back_map_folder_group = new GroupBox();
		this._folder_reset_button = new C1Button();
		this._timeline_color_group = new GroupBox();
		this._timeline1_color = new ColorButton();
		this._timeline8_color = new ColorButton();
		this._timeline7_color = new ColorButton();
		this._timeline6_color = new ColorButton();
		this._timeline5_color = new ColorButton();
		this._timeline4_color = new ColorButton();
		this._timeline3_color = new ColorButton();
		this._timeline2_color = new ColorButton();
		this._draw_points_vbo_size = new SpinInput();
		this._mem_cache_size = new SpinInput();
		this._vbo_cache_size = new SpinInput();
		this._cache_group = new GroupBox();
		this._cache_table = new TableLayoutPanel();
		this._enable_lr_drag_check = new CheckButton();
		this._drag_group = new GroupBox();
		this._back_map_folder_browser_dialog = new FolderBrowserDialog();
		((ISupportInitialize)(this._theme_controller)).BeginInit();
		((ISupportInitialize)(this._apply_button)).BeginInit();
		((ISupportInitialize)(this._cancel_button)).BeginInit();
		((ISupportInitialize)(this._folder_open_button)).BeginInit();
		this._back_map_folder_group.SuspendLayout();
		((ISupportInitialize)(this._folder_reset_button)).BeginInit();
		this._timeline_color_group.SuspendLayout();
		this._cache_group.SuspendLayout();
		this._cache_table.SuspendLayout();
		this._drag_group.SuspendLayout();
		this.SuspendLayout();
		// 
		// _apply_button
		// 
		resources.ApplyResources(this._apply_button, ResourceStrings.GetString(33074));
		this._apply_button.DialogResult = System.Windows.Forms.DialogResult.OK;
		this._apply_button.Name = ResourceStrings.GetString(33074);
		this._theme_controller.SetTheme(this._apply_button, ResourceStrings.GetString(33035));
		this._apply_button.UseVisualStyleBackColor = true;
		this._apply_button.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
		this._apply_button.Click += new EventHandler(this._APPLY_BUTTON_CLICK);
		// 
		// _cancel_button
		// 
		resources.ApplyResources(this._cancel_button, ResourceStrings.GetString(33025));
		this._cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this._cancel_button.Name = ResourceStrings.GetString(33025);
		this._theme_controller.SetTheme(this._cancel_button, ResourceStrings.GetString(33035));
		this._cancel_button.UseVisualStyleBackColor = true;
		this._cancel_button.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
		// 
		// _draw_points_vbo_size_label
		// 
		resources.ApplyResources(this._draw_points_vbo_size_label, ResourceStrings.GetString(38749));
		this._draw_points_vbo_size_label.Name = ResourceStrings.GetString(38749);
		this._theme_controller.SetTheme(this._draw_points_vbo_size_label, ResourceStrings.GetString(33035));
		// 
		// _vbo_cache_size_label
		// 
		resources.ApplyResources(this._vbo_cache_size_label, ResourceStrings.GetString(38702));
		this._vbo_cache_size_label.Name = ResourceStrings.GetString(38702);
		this._theme_controller.SetTheme(this._vbo_cache_size_label, ResourceStrings.GetString(33035));
		// 
		// _mem_cache_size_label
		// 
		resources.ApplyResources(this._mem_cache_size_label, ResourceStrings.GetString(38688));
		this._mem_cache_size_label.Name = ResourceStrings.GetString(38688);
		this._theme_controller.SetTheme(this._mem_cache_size_label, ResourceStrings.GetString(33035));
		// 
		// _folder_open_button
		// 
		resources.ApplyResources(this._folder_open_button, ResourceStrings.GetString(38706));
		this._folder_open_button.Name = ResourceStrings.GetString(38706);
		this._theme_controller.SetTheme(this._folder_open_button, ResourceStrings.GetString(33035));
		this._folder_open_button.UseVisualStyleBackColor = true;
		this._folder_open_button.Click += new EventHandler(this._BACK_MAP_FOLDER_OPEN_BUTTON_CLICK);
		// 
		// _back_map_folder_path
		// 
		resources.ApplyResources(this._back_map_folder_path, ResourceStrings.GetString(38686));
		this._back_map_folder_path.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this._back_map_folder_path.Name = ResourceStrings.GetString(38686);
		this._theme_controller.SetTheme(this._back_map_folder_path, ResourceStrings.GetString(33035));
		// 
		// _back_map_folder_group
		// 
		resources.ApplyResources(this._back_map_folder_group, ResourceStrings.GetString(38637));
		this._back_map_folder_group.Controls.Add(this._folder_reset_button);
		this._back_map_folder_group.Controls.Add(this._folder_open_button);
		this._back_map_folder_group.Controls.Add(this._back_map_folder_path);
		this._back_map_folder_group.Name = ResourceStrings.GetString(38637);
		this._back_map_folder_group.TabStop = false;
		this._theme_controller.SetTheme(this._back_map_folder_group, ResourceStrings.GetString(33035));
		// 
		// _folder_reset_button
		// 
		resources.ApplyResources(this._folder_reset_button, ResourceStrings.GetString(38653));
		this._folder_reset_button.Name = ResourceStrings.GetString(38653);
		this._theme_controller.SetTheme(this._folder_reset_button, ResourceStrings.GetString(33035));
		this._folder_reset_button.UseVisualStyleBackColor = true;
		this._folder_reset_button.Click += new EventHandler(this._FOLDER_RESET_BUTTON_CLICk);
		// 
		// _timeline_color_group
		// 
		resources.ApplyResources(this._timeline_color_group, ResourceStrings.GetString(38641));
		this._timeline_color_group.Controls.Add(this._timeline1_color);
		this._timeline_color_group.Controls.Add(this._timeline8_color);
		this._timeline_color_group.Controls.Add(this._timeline7_color);
		this._timeline_color_group.Controls.Add(this._timeline6_color);
		this._timeline_color_group.Controls.Add(this._timeline5_color);
		this._timeline_color_group.Controls.Add(this._timeline4_color);
		this._timeline_color_group.Controls.Add(this._timeline3_color);
		this._timeline_color_group.Controls.Add(this._timeline2_color);
		this._timeline_color_group.Name = ResourceStrings.GetString(38641);
		this._timeline_color_group.TabStop = false;
		this._theme_controller.SetTheme(this._timeline_color_group, ResourceStrings.GetString(33035));
		// 
		// _timeline1_color
		// 
		resources.ApplyResources(this._timeline1_color, ResourceStrings.GetString(38592));
		this._timeline1_color.SelectedColor = Color.Black;
		this._timeline1_color.Name = ResourceStrings.GetString(38592);
		this._timeline1_color.UseVisualStyleBackColor = true;
		// 
		// _timeline8_color
		// 
		resources.ApplyResources(this._timeline8_color, ResourceStrings.GetString(38608));
		this._timeline8_color.SelectedColor = Color.Black;
		this._timeline8_color.Name = ResourceStrings.GetString(38608);
		this._timeline8_color.UseVisualStyleBackColor = true;
		// 
		// _timeline7_color
		// 
		resources.ApplyResources(this._timeline7_color, ResourceStrings.GetString(38560));
		this._timeline7_color.SelectedColor = Color.Black;
		this._timeline7_color.Name = ResourceStrings.GetString(38560);
		this._timeline7_color.UseVisualStyleBackColor = true;
		// 
		// _timeline6_color
		// 
		resources.ApplyResources(this._timeline6_color, ResourceStrings.GetString(38576));
		this._timeline6_color.SelectedColor = Color.Black;
		this._timeline6_color.Name = ResourceStrings.GetString(38576);
		this._timeline6_color.UseVisualStyleBackColor = true;
		// 
		// _timeline5_color
		// 
		resources.ApplyResources(this._timeline5_color, ResourceStrings.GetString(38528));
		this._timeline5_color.SelectedColor = Color.Black;
		this._timeline5_color.Name = ResourceStrings.GetString(38528);
		this._timeline5_color.UseVisualStyleBackColor = true;
		// 
		// _timeline4_color
		// 
		resources.ApplyResources(this._timeline4_color, ResourceStrings.GetString(38544));
		this._timeline4_color.SelectedColor = Color.Black;
		this._timeline4_color.Name = ResourceStrings.GetString(38544);
		this._timeline4_color.UseVisualStyleBackColor = true;
		// 
		// _timeline3_color
		// 
		resources.ApplyResources(this._timeline3_color, ResourceStrings.GetString(38496));
		this._timeline3_color.SelectedColor = Color.Black;
		this._timeline3_color.Name = ResourceStrings.GetString(38496);
		this._timeline3_color.UseVisualStyleBackColor = true;
		// 
		// _timeline2_color
		// 
		resources.ApplyResources(this._timeline2_color, ResourceStrings.GetString(38512));
		this._timeline2_color.SelectedColor = Color.Black;
		this._timeline2_color.Name = ResourceStrings.GetString(38512);
		this._timeline2_color.UseVisualStyleBackColor = true;
		// 
		// _draw_points_vbo_size
		// 
		resources.ApplyResources(this._draw_points_vbo_size, ResourceStrings.GetString(38464));
		this._draw_points_vbo_size.DefaultValue = 48;
		this._draw_points_vbo_size.Maximum = 999999;
		this._draw_points_vbo_size.Minimum = 32;
		this._draw_points_vbo_size.Name = ResourceStrings.GetString(38464);
		this._theme_controller.SetTheme(this._draw_points_vbo_size, ResourceStrings.GetString(33035));
		this._draw_points_vbo_size.DisplayFormat = ResourceStrings.GetString(38484);
		this._draw_points_vbo_size.VisibleButtons = DropDownControlButtonFlags.None;
		// 
		// _mem_cache_size
		// 
		resources.ApplyResources(this._mem_cache_size, ResourceStrings.GetString(38483));
		this._mem_cache_size.DefaultValue = 48;
		this._mem_cache_size.Maximum = 999999;
		this._mem_cache_size.Minimum = 32;
		this._mem_cache_size.Name = ResourceStrings.GetString(38483);
		this._theme_controller.SetTheme(this._mem_cache_size, ResourceStrings.GetString(33035));
		this._mem_cache_size.DisplayFormat = ResourceStrings.GetString(38484);
		this._mem_cache_size.VisibleButtons = DropDownControlButtonFlags.None;
		// 
		// _vbo_cache_size
		// 
		resources.ApplyResources(this._vbo_cache_size, ResourceStrings.GetString(38436));
		this._vbo_cache_size.DefaultValue = 48;
		this._vbo_cache_size.Maximum = 999999;
		this._vbo_cache_size.Minimum = 32;
		this._vbo_cache_size.Name = ResourceStrings.GetString(38436);
		this._theme_controller.SetTheme(this._vbo_cache_size, ResourceStrings.GetString(33035));
		this._vbo_cache_size.DisplayFormat = ResourceStrings.GetString(38484);
		this._vbo_cache_size.VisibleButtons = DropDownControlButtonFlags.None;
		// 
		// _cache_group
		// 
		resources.ApplyResources(this._cache_group, ResourceStrings.GetString(38457));
		this._cache_group.Controls.Add(this._cache_table);
		this._cache_group.Name = ResourceStrings.GetString(38457);
		this._cache_group.TabStop = false;
		this._theme_controller.SetTheme(this._cache_group, ResourceStrings.GetString(33035));
		// 
		// _cache_table
		// 
		resources.ApplyResources(this._cache_table, ResourceStrings.GetString(38406));
		this._cache_table.Controls.Add(this._mem_cache_size_label, 0, 2);
		this._cache_table.Controls.Add(this._vbo_cache_size_label, 0, 1);
		this._cache_table.Controls.Add(this._draw_points_vbo_size_label, 0, 0);
		this._cache_table.Controls.Add(this._draw_points_vbo_size, 1, 0);
		this._cache_table.Controls.Add(this._mem_cache_size, 1, 2);
		this._cache_table.Controls.Add(this._vbo_cache_size, 1, 1);
		this._cache_table.Name = ResourceStrings.GetString(38406);
		this._theme_controller.SetTheme(this._cache_table, ResourceStrings.GetString(33035));
		// 
		// _enable_lr_drag_check
		// 
		resources.ApplyResources(this._enable_lr_drag_check, ResourceStrings.GetString(37359));
		this._enable_lr_drag_check.Name = ResourceStrings.GetString(37359);
		this._theme_controller.SetTheme(this._enable_lr_drag_check, ResourceStrings.GetString(33035));
		this._enable_lr_drag_check.UseVisualStyleBackColor = true;
		// 
		// _drag_group
		// 
		resources.ApplyResources(this._drag_group, ResourceStrings.GetString(37373));
		this._drag_group.Controls.Add(this._enable_lr_drag_check);
		this._drag_group.Name = ResourceStrings.GetString(37373);
		this._drag_group.TabStop = false;
		this._theme_controller.SetTheme(this._drag_group, ResourceStrings.GetString(33035));
		// 
		// _back_map_folder_browser_dialog
		// 
		resources.ApplyResources(this._back_map_folder_browser_dialog, ResourceStrings.GetString(37326));
		// 
		// SettingsForm
		// 
		this.AcceptButton = this._apply_button;
		resources.ApplyResources(this, ResourceStrings.GetString(32976));
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this._cancel_button;
		this.Controls.Add(this._drag_group);
		this.Controls.Add(this._cache_group);
		this.Controls.Add(this._timeline_color_group);
		this.Controls.Add(this._back_map_folder_group);
		this.Controls.Add(this._apply_button);
		this.Controls.Add(this._cancel_button);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(37338);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this._theme_controller.SetTheme(this, ResourceStrings.GetString(33035));
		((ISupportInitialize)(this._theme_controller)).EndInit();
		((ISupportInitialize)(this._apply_button)).EndInit();
		((ISupportInitialize)(this._cancel_button)).EndInit();
		((ISupportInitialize)(this._folder_open_button)).EndInit();
		this._back_map_folder_group.ResumeLayout(false);
		((ISupportInitialize)(this._folder_reset_button)).EndInit();
		this._timeline_color_group.ResumeLayout(false);
		this._cache_group.ResumeLayout(false);
		this._cache_table.ResumeLayout(false);
		this._cache_table.PerformLayout();
		this._drag_group.ResumeLayout(false);
		this._drag_group.PerformLayout();
		this.ResumeLayout(false);
	}
}
