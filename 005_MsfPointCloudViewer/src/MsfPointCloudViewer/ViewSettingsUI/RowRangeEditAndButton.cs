/*
 * Settings row holding two numeric edits and a button, built in three steps by its layout owner.
 * BeginInit creates and configures the controls. EndInit finishes their initialisation, fills them
 * through UpdateData and only then attaches the change and click handlers. CalcHeight stacks the
 * second edit under the first and places the button level with the gap between them. Owner and
 * Attribute must be set before BeginInit, which reads RowSpacing, GridColors and WidthUnits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Input;
using TelneTo.UI;

using PanelLayout = PropertyGrid;
using RowAttribute = LayoutAttribute;
using RowBase = EditorItem;

namespace MsfPointCloudViewer.ViewSettingsUI {
	/// <summary>
	/// 두 실수 값을 동시에 입력하기 위한 뷰 설정 항목 행
	/// </summary>
	public partial class RowRangeEditAndButton : RowBase {
		/// <summary>
		/// The panel passed at construction, distinct from the Owner layout set afterwards through
		/// the property.
		/// </summary>
		private readonly PanelViewSettings _owner;
		private MDoubleEdit doubleEdit1;
		private MDoubleEdit doubleRange;
		private C1Button cmdAutoSizeButton;
		private bool hasMouseLeaveEvent;

		internal RowRangeEditAndButton(PanelViewSettings owner) {
			_owner = owner;
		}


		public PanelLayout Owner { get; set; }
		public System.Reflection.PropertyInfo PropertyInfo { get; set; }
		public RowAttribute Attribute { get; set; }
		public int Index { get; set; }
		public int Order { get; set; }

		/// <summary>
		/// A new array on each call, in the order first edit, second edit, button.
		/// </summary>
		public System.Collections.Generic.IReadOnlyList<Control> Controls
			=> new Control[] { doubleEdit1, doubleRange, cmdAutoSizeButton };
		public Control LeadControl => doubleEdit1;


		public void BeginInit(int left, int width) {
			doubleEdit1 = new MDoubleEdit();
			doubleRange = new MDoubleEdit();
			cmdAutoSizeButton = new C1Button();
			try {
				((System.ComponentModel.ISupportInitialize)doubleEdit1).BeginInit();
				((System.ComponentModel.ISupportInitialize)doubleRange).BeginInit();
				this.doubleEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.doubleEdit1.Digits = 2;
				// Both edits are Attribute.WidthUnits characters wide, e.g. 8 × 7 = 56 px.
				this.doubleEdit1.Size = new System.Drawing.Size(Attribute.WidthUnits * Owner.GridColors, 4);
				this.doubleEdit1.Location = new System.Drawing.Point(left, Owner.RowSpacing);
				this.doubleEdit1.Name = "RowRangeEdit" + Index + "_1";
				// The first edit takes -9999.9 up to 100 and the second 0 up to 9999.9; both show
				// two decimals.
				this.doubleEdit1.MinValue = -9999.9;
				this.doubleEdit1.MaxValue = 100;
				this.doubleEdit1.VisibleButtons = DropDownControlButtonFlags.UpDown;

				this.doubleRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.doubleRange.Digits = 2;
				this.doubleRange.Size = new System.Drawing.Size(Attribute.WidthUnits * Owner.GridColors, 4);
				// Same position as the first edit for now; CalcHeight moves it below.
				this.doubleRange.Location = new System.Drawing.Point(left, Owner.RowSpacing);
				this.doubleRange.Name = "RowRangeEdit" + Index + "_2";
				this.doubleRange.MinValue = 0;
				this.doubleRange.MaxValue = 9999.9;
				this.doubleRange.VisibleButtons = DropDownControlButtonFlags.UpDown;

				this.cmdAutoSizeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				// The button starts 2 px right of the first edit, e.g. left 10 and width 56 give x
				// = 68.
				this.cmdAutoSizeButton.Location = new System.Drawing.Point(this.doubleEdit1.Right + 2, Owner.RowSpacing);
				this.cmdAutoSizeButton.Name = "PropRow" + Index;

				// This button height is provisional; CalcHeight sets it to the first edit's
				// height.
				this.cmdAutoSizeButton.Size = new System.Drawing.Size(30, 2);
				this.cmdAutoSizeButton.Text = "확인";

			} catch {
				doubleEdit1.Dispose();
				doubleRange.Dispose();
				cmdAutoSizeButton.Dispose();
				throw;
			}
		}
		public void EndInit(Control row) {
			((System.ComponentModel.ISupportInitialize)doubleEdit1).EndInit();
			((System.ComponentModel.ISupportInitialize)doubleRange).EndInit();
			UpdateData();
			// Handlers attach after UpdateData, so values it writes reach none of them.
			this.doubleEdit1.ValueChanged += new System.EventHandler(this.OnMinValueChanged);
			this.doubleRange.ValueChanged += new System.EventHandler(this.OnMaxValueChanged);
			this.cmdAutoSizeButton.Click += new System.EventHandler(this.OnToggleClick);
		}
		/// <summary>
		/// Must run after the edits have their final heights. With edit height 20 and RowSpacing 3: second
		/// edit y = 26, button y = 13 and height 20, returned height 20 + 20 + 9 = 49.
		/// </summary>
		public int CalcHeight() {
			doubleRange.Location = new Point(doubleRange.Left, doubleEdit1.Height + Owner.RowSpacing * 2);
			cmdAutoSizeButton.Location = new Point(cmdAutoSizeButton.Left, doubleEdit1.Height / 2 + Owner.RowSpacing);
			cmdAutoSizeButton.Height = doubleEdit1.Height;
			return doubleEdit1.Height + doubleRange.Height + Owner.RowSpacing * 3;
		}
	}
}
