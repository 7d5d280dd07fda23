using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The bar a view tool shows on the main window while it runs: one button per step of the tool,
/// the current step checked (SelectButton, or SetMessage by the step's guide number), each
/// enabled or not (SetButtonEnabled, or SetActive), and the tool's command buttons after them.
/// </summary>
internal sealed class ToolButtonBar : ToolStrip
{
    private readonly List<ToolStripButton> steps = new List<ToolStripButton>();

    internal ToolButtonBar(int stepCount)
    {
        Dock = DockStyle.Top;
        GripStyle = ToolStripGripStyle.Hidden;
        for (int i = 0; i < stepCount; i++)
        {
            var button = new ToolStripButton { Name = "step" + i, Text = "step" + i };
            steps.Add(button);
            Items.Add(button);
        }
    }

    /// <summary>
    /// The checked step; -1 before the first is chosen.
    /// </summary>
    internal int SelectedIndex { get; private set; } = -1;

    internal ToolStripButton AddButton(string name, EventHandler click)
    {
        var button = new ToolStripButton { Name = name, Text = name };
        button.Click += click;
        Items.Add(button);
        return button;
    }

    internal void SelectButton(int index)
    {
        SelectedIndex = index;
        for (int i = 0; i < steps.Count; i++)
        {
            steps[i].Checked = i == index;
        }
    }

    internal void SetButtonEnabled(int index, bool enabled)
    {
        steps[index].Enabled = enabled;
    }

    internal bool IsButtonEnabled(int index)
    {
        return steps[index].Enabled;
    }

    internal void SetMessage(int index)
    {
        SelectButton(index);
    }

    internal void SetActive(int index, bool active)
    {
        SetButtonEnabled(index, active);
    }

    /// <summary>
    /// Puts the bar on top of the form (none: the bar stays unshown).
    /// </summary>
    internal void ShowOn(Form form)
    {
        if (form != null)
        {
            form.Controls.Add(this);
        }
    }
}
