/*
 * Import command window: it lists the file extensions it handles, checks text files for a
 * point-cloud column header, and disposes its designer components.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Input;
using C1.Win.C1Themes;

using TelneTo;

using PanelLayout = PropertyGrid;

namespace MsfPointCloudViewer.Commands {
	public partial class CmdImportPoints : CmdForm {
		#region Fields

		/// <summary>
		/// Several extensions (.txt, .pc, .pts, .points, .xyz) appear in both lists.
		/// </summary>
		private static readonly string[] sm_asciiExtensions = { ".asc", ".txt", ".dat", ".csv", ".xyz", ".pts", ".pc", ".points" };
		private static readonly string[] sm_extensions = {
			".pcd", ".las", ".ply", ".obj", ".txt", ".pc", ".pts", ".points", ".depths", ".dep", ".xyz"
		};

		private readonly bool m_asOutputPointCloud;
		private IContainer components;
		private PanelLayout panelLayout;
		private C1ThemeController c1ThemeController1;
		private Panel panel1;
		private C1Button button1;

		private readonly InputParams m_params;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Mirrors a readonly field, so the value is fixed once the instance is built.
		/// </summary>
		internal bool IsLocked => m_asOutputPointCloud;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Only the first 500 characters are examined, and they are upper-cased so the header match
		/// ignores case. A shorter file leaves the rest of the buffer as null characters, which
		/// cannot match.
		/// </summary>
		private static bool HasPointCloudHeaderInFile(string filePath) {
			using (var sr = File.OpenText(filePath)) {
				char[] buffer = new char[500];
				sr.ReadBlock(buffer, 0, buffer.Length);
				
				if (new string(buffer).ToUpperInvariant().Contains("[N,X,Y,Z,I,N,T,E,N,S,I,T,Y]"))
					return true;
			}
			return false;
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			
			base.Dispose(disposing);
		}
		#endregion Methods

		#region Classes
		private class InputParams {
			public InputParams() {
			}
		}
		#endregion Classes
	}
}
