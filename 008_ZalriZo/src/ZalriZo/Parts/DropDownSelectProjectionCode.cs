/*
 * A drop-down form that lists integer-keyed texts in an owner-drawn grid, with a search box and
 * icon above it. When the current row moves to an entry, its key goes into the owner control's Tag
 * and its text into the owner's Value, and the drop-down closes. Rows keyed -1 are refused before
 * the move happens. Hovered cells take a named hover style, the row matching the owner's current
 * Tag is highlighted, and colours and fonts come from the application theme.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriZo.Properties;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using C1.Win.C1Themes;

namespace ZalriZo.Parts
{
	public partial class DropDownSelectProjectionCode : DropDownForm
	{
		/// <summary>
		/// While this is false, both row-change handlers return at once, so filling or restyling
		/// the grid cannot write into the owner control or close the drop-down.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// The list is indexed by grid row, so it must hold one entry per row in the same order. A
		/// key of 0 draws no right-hand number, and -1 draws a resource text instead.
		/// </summary>
		private readonly List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();

		private IContainer components;

		private C1ThemeController themeController;

		private C1FlexGrid grid;

		private C1TextBox textSearch;

		private PictureBox picSearch;

		public DropDownSelectProjectionCode()
		{
			InitializeComponent();
			grid.Styles.Add(ResourceStrings.Get(51567));
			grid.MouseWheel += Grid_MouseWheel;
		}

		private void Grid_MouseWheel(object sender, MouseEventArgs e)
		{
			grid.Focus();
		}

		private void Grid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			KeyValuePair<int, string> keyValuePair = list[e.Row];
			e.DrawCell(DrawCellFlags.Background);
			e.DrawCell(DrawCellFlags.Content);
			if (keyValuePair.Key != 0)
			{
				using (StringFormat stringFormat = new StringFormat())
				{
					stringFormat.Alignment = StringAlignment.Far;
					stringFormat.LineAlignment = StringAlignment.Center;
					using (SolidBrush brush = new SolidBrush(e.Style.ForeColor))
					{
						string s = keyValuePair.Key == -1 ? ResourceStrings.Get(51553) : TextFormatter.FormatInteger(keyValuePair.Key);
						Rectangle bounds = e.Bounds;
						// The right edge is pulled in by a quarter of the row height so
						// far-aligned text clears the border. With the default 22-pixel rows, that
						// is 5 pixels.
						bounds.Width -= bounds.Height / 4;
						e.Graphics.DrawString(s, e.Style.Font, brush, bounds, stringFormat);
					}
				}
			}
			e.Handled = true;
		}

		private void Grid_MouseEnterCell(object sender, RowColEventArgs e)
		{
			grid.SetCellStyle(e.Row, e.Col, ResourceStrings.Get(51567));
		}

		private void Grid_MouseLeaveCell(object sender, RowColEventArgs e)
		{
			grid.SetCellStyle(e.Row, e.Col, (CellStyle)null);
		}

		private void Grid_BeforeRowColChange(object sender, RangeEventArgs e)
		{
			if (!initialized)
			{
				return;
			}
			if (!e.NewRange.IsValid || !e.NewRange.IsSingleCell)
			{
				return;
			}
			if (list[e.NewRange.TopRow].Key == -1)
			{
				e.Cancel = true;
			}
		}

		private void Grid_RowColChange(object sender, EventArgs e)
		{
			if (!initialized)
			{
				return;
			}
			if (grid.Row >= 0)
			{
				KeyValuePair<int, string> keyValuePair = list[grid.Row];
				base.OwnerControl.Tag = keyValuePair.Key;
				base.OwnerControl.Value = keyValuePair.Value;
				CloseDropDown();
			}
		}

		private void SetRowsStyle()
		{
			// Tag must already hold a boxed int, or this cast throws. Setting Row to -1 clears the
			// current row, and RowColChange ignores that case through its check for a row of 0 or
			// more. Row 0 always gets the frozen style even though the grid declares no fixed
			// rows.
			int selectedKey = (int)base.OwnerControl.Tag;
			grid.Row = -1;
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				if (i == 0)
				{
					grid.Rows[i].Style = grid.Styles.Frozen;
				}
				else if (list[i].Key == selectedKey)
				{
					grid.Rows[i].Style = grid.Styles.Highlight;
				}
				else
				{
					grid.Rows[i].Style = grid.Styles.Normal;
				}
			}
		}

		private void SetTheme()
		{
			C1Theme themeByName = C1ThemeController.GetThemeByName(C1ThemeController.ApplicationTheme, true);
			grid.Styles.Frozen.Font = themeByName.GetFont(ResourceStrings.Get(48906));
			grid.Styles.Normal.BackColor = themeByName.GetColor(ResourceStrings.Get(51578));
			grid.Styles.Alternate.BackColor = grid.Styles.Normal.BackColor;
			grid.Styles.EmptyArea.BackColor = grid.Styles.Normal.BackColor;
			grid.Styles[ResourceStrings.Get(51567)].BackColor = themeByName.GetColor(ResourceStrings.Get(51538));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DropDownSelectProjectionCode));
			themeController = new C1ThemeController();
			grid = new C1FlexGrid();
			textSearch = new C1TextBox();
			picSearch = new PictureBox();
			((System.ComponentModel.ISupportInitialize)themeController).BeginInit();
			((System.ComponentModel.ISupportInitialize)grid).BeginInit();
			((System.ComponentModel.ISupportInitialize)textSearch).BeginInit();
			((System.ComponentModel.ISupportInitialize)picSearch).BeginInit();
			SuspendLayout();
			resources.ApplyResources(grid, ResourceStrings.Get(33042));
			grid.AllowDragging = AllowDraggingEnum.None;
			grid.AllowResizing = AllowResizingEnum.None;
			grid.AllowSorting = AllowSortingEnum.None;
			grid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
			grid.DrawMode = DrawModeEnum.OwnerDraw;
			grid.ExtendLastCol = true;
			grid.FocusRect = FocusRectEnum.None;
			grid.Name = ResourceStrings.Get(33042);
			grid.Rows.Count = 0;
			grid.Rows.DefaultSize = 22;
			grid.Rows.Fixed = 0;
			grid.ScrollBars = ScrollBars.Vertical;
			grid.StyleInfo = resources.GetString(ResourceStrings.Get(33007));
			themeController.SetTheme(grid, ResourceStrings.Get(33035));
			grid.Tree.Column = 0;
			grid.MouseEnterCell += Grid_MouseEnterCell;
			grid.MouseLeaveCell += Grid_MouseLeaveCell;
			grid.BeforeRowColChange += Grid_BeforeRowColChange;
			grid.RowColChange += Grid_RowColChange;
			grid.OwnerDrawCell += Grid_OwnerDrawCell;
			resources.ApplyResources(textSearch, ResourceStrings.Get(51456));
			textSearch.DisplayFormat.CalendarType = (CalendarType)resources.GetObject(ResourceStrings.Get(51479));
			textSearch.DisplayFormat.Inherit = (FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(51441));
			textSearch.EditFormat.CalendarType = (CalendarType)resources.GetObject(ResourceStrings.Get(51374));
			textSearch.EditFormat.Inherit = (FormatInfoInheritFlags)resources.GetObject(ResourceStrings.Get(51341));
			textSearch.ErrorInfo.BeepOnError = (bool)resources.GetObject(ResourceStrings.Get(51311));
			textSearch.ErrorInfo.ErrorMessage = resources.GetString(ResourceStrings.Get(51276));
			textSearch.ErrorInfo.ErrorMessageCaption = resources.GetString(ResourceStrings.Get(51242));
			textSearch.ErrorInfo.ShowErrorMessage = (bool)resources.GetObject(ResourceStrings.Get(51203));
			textSearch.MaskInfo.AutoTabWhenFilled = (bool)resources.GetObject(ResourceStrings.Get(52221));
			textSearch.MaskInfo.CopyWithLiterals = (bool)resources.GetObject(ResourceStrings.Get(52183));
			textSearch.MaskInfo.Inherit = (MaskInfoInheritFlags)resources.GetObject(ResourceStrings.Get(52144));
			textSearch.MaskInfo.PromptChar = (char)resources.GetObject(ResourceStrings.Get(52116));
			textSearch.MaskInfo.ShowLiterals = (ShowLiteralsEnum)resources.GetObject(ResourceStrings.Get(52087));
			textSearch.MaskInfo.StoredEmptyChar = (char)resources.GetObject(ResourceStrings.Get(52052));
			textSearch.Name = ResourceStrings.Get(51456);
			textSearch.ParseInfo.DateTimeStyle = (DateTimeStyleFlags)resources.GetObject(ResourceStrings.Get(52016));
			textSearch.ParseInfo.Inherit = (ParseInfoInheritFlags)resources.GetObject(ResourceStrings.Get(51951));
			textSearch.ParseInfo.NumberStyle = (NumberStyleFlags)resources.GetObject(ResourceStrings.Get(51952));
			textSearch.PostValidation.Inherit = (PostValidationInheritFlags)resources.GetObject(ResourceStrings.Get(51921));
			textSearch.PostValidation.Validation = (PostValidationTypeEnum)resources.GetObject(ResourceStrings.Get(51855));
			textSearch.PreValidation.Inherit = (PreValidationInheritFlags)resources.GetObject(ResourceStrings.Get(51816));
			textSearch.PreValidation.ItemSeparator = resources.GetString(ResourceStrings.Get(51785));
			textSearch.PreValidation.PatternString = resources.GetString(ResourceStrings.Get(51744));
			textSearch.PreValidation.RegexOptions = (RegexOptionFlags)resources.GetObject(ResourceStrings.Get(51739));
			textSearch.PreValidation.Validation = (PreValidationTypeEnum)resources.GetObject(ResourceStrings.Get(50677));
			themeController.SetTheme(textSearch, ResourceStrings.Get(33035));
			textSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
			textSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
			textSearch.TextChanged += TextSearch_TextChanged;
			resources.ApplyResources(picSearch, ResourceStrings.Get(50641));
			picSearch.Image = Resources.goj;
			picSearch.Name = ResourceStrings.Get(50641);
			picSearch.TabStop = false;
			resources.ApplyResources(this, ResourceStrings.Get(32976));
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.Controls.Add(picSearch);
			base.Controls.Add(textSearch);
			base.Controls.Add(grid);
			base.FocusControl = textSearch;
			base.Name = ResourceStrings.Get(50599);
			themeController.SetTheme(this, ResourceStrings.Get(33035));
			((System.ComponentModel.ISupportInitialize)themeController).EndInit();
			((System.ComponentModel.ISupportInitialize)grid).EndInit();
			((System.ComponentModel.ISupportInitialize)textSearch).EndInit();
			((System.ComponentModel.ISupportInitialize)picSearch).EndInit();
			ResumeLayout(false);
		}
	}
}
