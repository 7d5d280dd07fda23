using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>Dialog that previews the head of a text file and suggests its delimiter and encoding.</summary>
internal partial class FileEncodingDialog : Form
{
    /// <summary>Path of the previewed file.</summary>
    private readonly string m_filePath;
    private System.ComponentModel.IContainer components;
    private GroupBox groupBox;
    private C1.Win.C1Input.C1Button buttonWatch;
    private C1.Win.C1Input.C1Button buttonOk;
    private C1.Win.C1Themes.C1ThemeController themeController;
    private TelneTo.UI.MIntEdit intEditEncoding;
    private Label labelEncoding;
    private TelneTo.UI.MIntEdit intEditOption;
    private Label labelOption;
    private Label label1;
    private Label label2;
    private C1.Win.C1Input.C1Button buttonNext;
    private C1.Win.C1Input.C1Button buttonCancel;
    private Panel panelPreview;
    private C1.Win.C1SuperTooltip.C1SuperLabel superLabelPreview;
    private Label label3;
    private Label label4;

    /// <inheritdoc />
    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        // The array always has three entries, empty when the file is shorter or unreadable, so the
        // indexing below cannot go out of range.
        string[] lines = ReadReleaseFile();

        //A comma in the second or third line selects the comma delimiter.
        if (lines[1].IndexOf(',') != -1 || lines[2].IndexOf(',') != -1)
        {
            radioFix.Checked = true;
        }
        else
        {
            radioXVersion.Checked = true;
        }

        // Shift-JIS counts two bytes for each double-byte character, so a byte count of the first
        // line that differs from its own length suggests Japanese text; for example 10
        // characters of which 4 are double-byte give 14 bytes.
        if (Encoding.GetEncoding("shift-jis").GetByteCount(lines[0]) != lines[0].Length)
        {
            intEditEncoding.IntValue = 1;//jp
        }
        else
        {
            // A length difference above 8 between the first two lines also selects Japanese; with
            // both lines empty the difference is 0 and English is chosen.
            if (Math.Abs(lines[0].Length - lines[1].Length) > 8)
            {
                intEditEncoding.IntValue = 1;//jp
            }
            else
            {
                intEditEncoding.IntValue = 0;//en
            }
        }
        //If the OS user interface language is Japanese
        superLabelPreview.Font = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja"
                ? new Font(TelneTo.UI.MTextEdit.MS_GOSHIC, 12f)
                : new Font(TelneTo.UI.MTextEdit.MS_SEGOE, 12f);
    }
    /// <summary>Handler for Next button click. Removes the selected entry of the list.</summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">Event information.</param>
    private void button_Next_Click(object sender, System.EventArgs e)
    {
        int index = comboBoxVersion.SelectedIndex;
        if (index == -1)
        {
            return;
        }
        // Only the selected entry is removed; nothing happens when there is no selection.
        comboBoxVersion.Items.RemoveAt(index);

        //When all items are removed the buttons are disabled.
        if (comboBoxVersion.Items.Count != 0)
        {
            // Keeps the selection at the same position, or moves it to the new last entry when the
            // removed one was last; with 3 items and index 2 removed, the selection becomes 1.
            comboBoxVersion.SelectedIndex = System.Math.Min(comboBoxVersion.Items.Count - 1, index);
        }
        else
        {
            buttonNext.Enabled = buttonWatch.Enabled = false;
            return;
        }

    }

    /// <summary>Handler for the value change of comboBoxVersion.</summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">Event information.</param>
    private void comboBoxVersion_ValueChanged(object sender, System.EventArgs e)
    {
        // Both arguments are null, so the refresh handler must not depend on its sender or event
        // data.
        RefreshPreview(null, null);
    }
    /// <summary>Adds an entry to the list.</summary>
    /// <param name="text">Displayed text.</param>
    /// <param name="xversion">Label of the entry.</param>
    private void CreateInfoFile(string text, string xversion)
    {
        comboBoxList.Items.Add(new DisplayItem(text, xversion));
    }
    /// <summary>
    /// Reads the head of the file and shows it in the preview.
    /// </summary>
    /// <returns>The first three lines.</returns>
    private string[] ReadReleaseFile()
    {
        string[] strings = new string[3];
        strings[0] = strings[1] = strings[2] = string.Empty;

        StringBuilder sb = new StringBuilder();
        try
        {
            // The reading encoding follows the UI language, not the file, so on a non-Japanese
            // system non-ASCII bytes are read as ASCII replacements.
            bool jp = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja";
            Encoding enc = jp ? Encoding.GetEncoding("shift-jis") : Encoding.ASCII;

            using (StreamReader sr = new StreamReader(m_filePath, enc))
            {
                int i = 0;
                while (sr.EndOfStream == false)
                {
                    string text = sr.ReadLine();
                    if (text != null)
                    {
                        // Only the first three lines are returned, but up to six are shown in the
                        // preview.
                        if (i < 3)
                        {
                            strings[i] = text;
                        }
                        // Line breaks in the preview are markup, so an existing "<br>" is
                        // rewritten to the same form used for the added breaks.
                        sb.Append(text.Replace("<br>", @"<br />"));
                        sb.Append("<br />");
                    }
                    i++;
                    //A big file is not shown, stop at the limit.
                    if (i == 6 || sb.Length > 1000) break;
                }
            }
        }
        catch (System.Exception ex)
        {
            // A read failure shows the message in the preview instead of throwing, and the
            // returned lines stay empty.
            sb.AppendLine(ex.Message);
        }
        this.superLabelPreview.Text = sb.ToString();
        return strings;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Entry of the list with a displayed text and a label.
    /// </summary>
    private class DisplayItem
    {
        private readonly string m_text;
        private readonly string m_label;
        /// <summary>
        /// Initializes a new instance of the DisplayItem class.
        /// </summary>
        /// <param name="text">Displayed text.</param>
        /// <param name="label">Label of the entry.</param>
        internal DisplayItem(string text, string label)
        {
            this.m_text = text;
            this.m_label = label;
        }
        internal string Label
        {
            get { return m_label; }
        }
        /// <summary>
        /// The combo box displays this text; Label is kept alongside it.
        /// </summary>
        public override string ToString()
        {
            return m_text;
        }
    }
}
