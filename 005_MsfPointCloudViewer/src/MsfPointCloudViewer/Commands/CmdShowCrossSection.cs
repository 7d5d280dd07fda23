/*
 * Cross-section command window: it switches the section drawing mode, redrawing the view overlay
 * and the section control on a change, and releases that control when the command exits.
 */
using System;
using System.Windows;
using System.Windows.Forms;

using C1.Win.C1Input;
using C1.Win.C1Themes;
using TelneTo.UI;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdShowCrossSection : CmdForm {
		private enum CrossSectionMode {
			Default,
			Alternate,
			Extra
		}

		#region Fields

		private CrossSectionMode _drawType;
		private System.ComponentModel.IContainer components;
		private MDoubleEdit doubleEdit1;
		private Label label1;
		private Label label2;
		private C1ThemeController c1ThemeController1;

		#endregion Fields

	

		protected override void OnExit() {
			base.OnExit();
			_lbParallelCrossSectionXorY.ClearVertexArray();
			_lbParallelCrossSectionXorY.Dispose();
		}

		
		private void SetDrawType(CrossSectionMode newValue) {
			// Setting the current mode again does nothing; since the field starts at Default,
			// clicking button8 before any other change redraws nothing.
			if (newValue == _drawType) return;

			_drawType = newValue;
			View.DrawOverlay();
			_lbParallelCrossSectionXorY.Invalidate();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void button8_Click(object sender, EventArgs e) {
			SetDrawType(CrossSectionMode.Default);
		}

	}
}
