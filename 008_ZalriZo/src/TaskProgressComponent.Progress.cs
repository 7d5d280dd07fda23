using System.ComponentModel;

/// <summary>
/// The conversion's progress on the status strip: the step's label and its percentage.
/// </summary>
internal partial class TaskProgressComponent
{
	private void progressEngine_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		if (this.m_flag)
		{
			return;
		}
		if (e.UserState is string step)
		{
			this.StatusLabel.Text = step;
		}
		this.ProgressBar.Value = System.Math.Max(this.ProgressBar.Minimum, System.Math.Min(this.ProgressBar.Maximum, e.ProgressPercentage));
	}
}
