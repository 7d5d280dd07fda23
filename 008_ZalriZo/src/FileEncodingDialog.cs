/*
 * A modal dialog for building an ordered target list from a fixed source list and choosing one of
 * two options; the caller reads TargetItems and SelectedOptionIndex afterwards. On load it
 * previews the start of the file at filePath and preselects an option from its first lines. The OK
 * button stays disabled while the target list is empty.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1SuperTooltip;
using C1.Win.C1Themes;

internal class FileEncodingDialog : ActivationAwareForm
{
	private readonly string filePath;

	private IContainer components;

	private ListBox sourceListBox;

	private ListBox targetListBox;

	private C1Button okButton;

	private C1Button cancelButton;

	private C1ThemeController themeController;

	private Label sourceLabel;

	private Label targetLabel;

	private C1Button removeButton;

	private C1Button addButton;

	private C1SuperLabel previewLabel;

	private GroupBox optionGroupBox;

	private RadioButton secondOptionRadioButton;

	private RadioButton firstOptionRadioButton;

	/// <summary>
	/// AddButton_Click relies on the source entries at positions 1 to 3, so their order here
	/// matters.
	/// </summary>
	internal FileEncodingDialog(string filePath)
	{
		this.filePath = filePath;
		InitializeComponent();
		sourceListBox.Items.Add(ZalriZo.Properties.Resources.glw);
		sourceListBox.Items.Add(ResourceStrings.fzy(50217));
		sourceListBox.Items.Add(ResourceStrings.fzy(50215));
		sourceListBox.Items.Add(ResourceStrings.fzy(50213));
		sourceListBox.Items.Add(ZalriZo.Properties.Resources.gop);
		sourceListBox.Items.Add(ResourceStrings.fzy(61027));
		sourceListBox.Items.Add(ResourceStrings.fzy(61051));
		okButton.Enabled = false;
	}

	/// <summary>
	/// Entries come back in list order, duplicates included.
	/// </summary>
	internal string[] TargetItems
	{
		get
		{
			return targetListBox.Items.Cast<string>().Select((string u) => u).ToArray();
		}
	}

	internal int SelectedOptionIndex
	{
		get
		{
			if (!secondOptionRadioButton.Checked)
			{
				return 0;
			}
			return 1;
		}
	}

	/// <summary>
	/// The second option is chosen when the first line's byte count under the named encoding
	/// differs from its character count, or when the first two lines differ in length by more than
	/// 8 (for example, 20 vs 30 characters). ReadPreview never returns null slots, so an empty or
	/// unreadable file picks the first option.
	/// </summary>
	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);
		string[] array = ReadPreview();
		if (System.Text.Encoding.GetEncoding(ResourceStrings.fzy(50269)).GetByteCount(array[0]) != array[0].Length)
		{
			secondOptionRadioButton.Checked = true;
			return;
		}
		if (System.Math.Abs(array[0].Length - array[1].Length) > 8)
		{
			secondOptionRadioButton.Checked = true;
			return;
		}
		firstOptionRadioButton.Checked = true;
	}

	/// <summary>
	/// Each of the two combined entries appends source items 1, 2 and 3 in its own order. Any other
	/// entry is appended and the source selection moves to the next row, so repeated clicks add
	/// consecutive entries.
	/// </summary>
	private void AddButton_Click(object sender, System.EventArgs e)
	{
		if (sourceListBox.SelectedIndex == -1)
		{
			return;
		}
		string text = sourceListBox.Items[sourceListBox.SelectedIndex].ToString();
		if (text == ResourceStrings.fzy(61027))
		{
			targetListBox.Items.Add(sourceListBox.Items[1]);
			targetListBox.Items.Add(sourceListBox.Items[2]);
			targetListBox.Items.Add(sourceListBox.Items[3]);
		}
		else if (text == ResourceStrings.fzy(61051))
		{
			targetListBox.Items.Add(sourceListBox.Items[2]);
			targetListBox.Items.Add(sourceListBox.Items[1]);
			targetListBox.Items.Add(sourceListBox.Items[3]);
		}
		else
		{
			if (sourceListBox.SelectedIndex < sourceListBox.Items.Count - 1)
			{
				sourceListBox.SelectedIndex++;
			}
			targetListBox.Items.Add(text);
		}
		removeButton.Enabled = (okButton.Enabled = true);
	}

	/// <summary>
	/// The selection stays on the same row, clamped to the last row.
	/// </summary>
	private void RemoveButton_Click(object sender, System.EventArgs e)
	{
		int selectedIndex = targetListBox.SelectedIndex;
		if (selectedIndex == -1)
		{
			return;
		}
		targetListBox.Items.RemoveAt(selectedIndex);
		if (targetListBox.Items.Count == 0)
		{
			removeButton.Enabled = (okButton.Enabled = false);
			return;
		}
		targetListBox.SelectedIndex = System.Math.Min(targetListBox.Items.Count - 1, selectedIndex);
	}

	private void SourceListBox_DoubleClick(object sender, System.EventArgs e)
	{
		AddButton_Click(null, null);
	}

	/// <summary>
	/// Reads at most six lines, stopping early once the preview passes 1000 characters. The first
	/// three raw lines are returned for OnLoad. A read error shows its message in the preview
	/// instead of throwing.
	/// </summary>
	private string[] ReadPreview()
	{
		string[] array = new string[3];
		array[0] = string.Empty;
		array[1] = string.Empty;
		array[2] = string.Empty;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		try
		{
			using (System.IO.StreamReader streamReader = System.IO.File.OpenText(filePath))
			{
				int num2 = 0;
				while (!streamReader.EndOfStream)
				{
					string text = streamReader.ReadLine();
					if (text != null)
					{
						if (num2 < 3)
						{
							array[num2] = text;
						}
						stringBuilder.Append(text.Replace(ResourceStrings.fzy(38316), ResourceStrings.fzy(61043)));
						stringBuilder.Append(ResourceStrings.fzy(61010));
					}
					num2++;
					if (num2 == 6 || stringBuilder.Length > 1000)
					{
						break;
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			stringBuilder.AppendLine(ex.Message);
		}
		previewLabel.Text = stringBuilder.ToString();
		return array;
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
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FileEncodingDialog));
		sourceListBox = new ListBox();
		targetListBox = new ListBox();
		okButton = new C1Button();
		cancelButton = new C1Button();
		themeController = new C1ThemeController();
		sourceLabel = new Label();
		targetLabel = new Label();
		removeButton = new C1Button();
		addButton = new C1Button();
		optionGroupBox = new GroupBox();
		secondOptionRadioButton = new RadioButton();
		firstOptionRadioButton = new RadioButton();
		previewLabel = new C1SuperLabel();
		((ISupportInitialize)okButton).BeginInit();
		((ISupportInitialize)cancelButton).BeginInit();
		((ISupportInitialize)themeController).BeginInit();
		((ISupportInitialize)removeButton).BeginInit();
		((ISupportInitialize)addButton).BeginInit();
		optionGroupBox.SuspendLayout();
		SuspendLayout();
		sourceListBox.FormattingEnabled = true;
		resources.ApplyResources(sourceListBox, ResourceStrings.fzy(60975));
		sourceListBox.Name = ResourceStrings.fzy(60975);
		themeController.SetTheme(sourceListBox, ResourceStrings.fzy(33035));
		sourceListBox.DoubleClick += SourceListBox_DoubleClick;
		targetListBox.FormattingEnabled = true;
		resources.ApplyResources(targetListBox, ResourceStrings.fzy(60962));
		targetListBox.Name = ResourceStrings.fzy(60962);
		themeController.SetTheme(targetListBox, ResourceStrings.fzy(33035));
		okButton.DialogResult = DialogResult.OK;
		resources.ApplyResources(okButton, ResourceStrings.fzy(33074));
		okButton.Name = ResourceStrings.fzy(33074);
		themeController.SetTheme(okButton, ResourceStrings.fzy(33035));
		okButton.UseVisualStyleBackColor = true;
		okButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
		cancelButton.DialogResult = DialogResult.Cancel;
		resources.ApplyResources(cancelButton, ResourceStrings.fzy(33025));
		cancelButton.Name = ResourceStrings.fzy(33025);
		themeController.SetTheme(cancelButton, ResourceStrings.fzy(33035));
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
		resources.ApplyResources(sourceLabel, ResourceStrings.fzy(60987));
		sourceLabel.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
		sourceLabel.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		sourceLabel.Name = ResourceStrings.fzy(60987);
		themeController.SetTheme(sourceLabel, ResourceStrings.fzy(33035));
		resources.ApplyResources(targetLabel, ResourceStrings.fzy(60943));
		targetLabel.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
		targetLabel.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		targetLabel.Name = ResourceStrings.fzy(60943);
		themeController.SetTheme(targetLabel, ResourceStrings.fzy(33035));
		resources.ApplyResources(removeButton, ResourceStrings.fzy(45713));
		removeButton.Name = ResourceStrings.fzy(45713);
		themeController.SetTheme(removeButton, ResourceStrings.fzy(33035));
		removeButton.UseVisualStyleBackColor = true;
		removeButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
		removeButton.Click += RemoveButton_Click;
		resources.ApplyResources(addButton, ResourceStrings.fzy(45666));
		addButton.Name = ResourceStrings.fzy(45666);
		themeController.SetTheme(addButton, ResourceStrings.fzy(33035));
		addButton.UseVisualStyleBackColor = true;
		addButton.VisualStyleBaseStyle = VisualStyle.Office2010Blue;
		addButton.Click += AddButton_Click;
		optionGroupBox.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
		optionGroupBox.Controls.Add(secondOptionRadioButton);
		optionGroupBox.Controls.Add(firstOptionRadioButton);
		optionGroupBox.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		resources.ApplyResources(optionGroupBox, ResourceStrings.fzy(60933));
		optionGroupBox.Name = ResourceStrings.fzy(60933);
		optionGroupBox.TabStop = false;
		themeController.SetTheme(optionGroupBox, ResourceStrings.fzy(33035));
		resources.ApplyResources(secondOptionRadioButton, ResourceStrings.fzy(60946));
		secondOptionRadioButton.BackColor = System.Drawing.Color.Transparent;
		secondOptionRadioButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(90, 90, 90);
		secondOptionRadioButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(30, 0, 0, 0);
		secondOptionRadioButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(30, 0, 0, 0);
		secondOptionRadioButton.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		secondOptionRadioButton.Name = ResourceStrings.fzy(60946);
		secondOptionRadioButton.TabStop = true;
		themeController.SetTheme(secondOptionRadioButton, ResourceStrings.fzy(33035));
		secondOptionRadioButton.UseVisualStyleBackColor = false;
		resources.ApplyResources(firstOptionRadioButton, ResourceStrings.fzy(59881));
		firstOptionRadioButton.BackColor = System.Drawing.Color.Transparent;
		firstOptionRadioButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(90, 90, 90);
		firstOptionRadioButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(30, 0, 0, 0);
		firstOptionRadioButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(30, 0, 0, 0);
		firstOptionRadioButton.ForeColor = System.Drawing.Color.FromArgb(45, 45, 45);
		firstOptionRadioButton.Name = ResourceStrings.fzy(59881);
		firstOptionRadioButton.TabStop = true;
		themeController.SetTheme(firstOptionRadioButton, ResourceStrings.fzy(33035));
		firstOptionRadioButton.UseVisualStyleBackColor = false;
		previewLabel.BackColor = System.Drawing.SystemColors.Window;
		previewLabel.BorderStyle = BorderStyle.FixedSingle;
		resources.ApplyResources(previewLabel, ResourceStrings.fzy(59903));
		previewLabel.Name = ResourceStrings.fzy(59903);
		themeController.SetTheme(previewLabel, ResourceStrings.fzy(33035));
		previewLabel.UseMnemonic = true;
		AcceptButton = okButton;
		resources.ApplyResources(this, ResourceStrings.fzy(32976));
		AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = cancelButton;
		Controls.Add(optionGroupBox);
		Controls.Add(previewLabel);
		Controls.Add(removeButton);
		Controls.Add(addButton);
		Controls.Add(targetLabel);
		Controls.Add(sourceLabel);
		Controls.Add(okButton);
		Controls.Add(cancelButton);
		Controls.Add(targetListBox);
		Controls.Add(sourceListBox);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.fzy(59888);
		ShowIcon = false;
		ShowInTaskbar = false;
		themeController.SetTheme(this, ResourceStrings.fzy(33035));
		((ISupportInitialize)okButton).EndInit();
		((ISupportInitialize)cancelButton).EndInit();
		((ISupportInitialize)themeController).EndInit();
		((ISupportInitialize)removeButton).EndInit();
		((ISupportInitialize)addButton).EndInit();
		optionGroupBox.ResumeLayout(false);
		optionGroupBox.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
