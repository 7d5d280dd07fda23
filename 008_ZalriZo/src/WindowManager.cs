/*
 * Tracks the application's model-view forms in a component container and caps the container at ten
 * components. It renumbers the form captions whenever one is added or removed, and tiles the forms
 * separately on each screen. Every open, close or close-all raises WindowCountChanged through
 * AppState2 with the new count. The static buffer pool is shared by all instances and is disposed
 * on Dispose, or when the constructor's subscription receives a project-closed or
 * application-closing notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriZo.Properties;

internal sealed partial class WindowManager : IDisposable
{
	private static PersistentBufferPool sharedHost;

	private IContainer container = new Container();

	internal const double DefaultSpacing = 12.0;

	internal static PersistentBufferPool SharedHost
	{
		get
		{
			return sharedHost;
		}
		set
		{
			sharedHost = value;
		}
	}

	internal IRedrawable Session
	{
		get;
		set;
	}

	private IEnumerable<Form> OpenForms => from e in container.Components.Cast<Component>()
	select e as Form;

	internal const int BufferSize = 8192;

	private const int MaxForms = 10;

	public void Dispose()
	{
		CloseAllForms();
		if (SharedHost != null)
		{
			SharedHost.Dispose();
			SharedHost = null;
		}
		if (container != null)
		{
			container.Dispose();
			container = null;
		}
	}

	internal bool CanOpenForm()
	{
		// This counts every component in the container, not just forms, so with a limit of 10 the
		// tenth open still succeeds and the eleventh is refused with a warning.
		if (container.Components.Count < MaxForms)
		{
			return true;
		}
		MessageHelper.ShowWarning(new[] { Resources.gow });
		return false;
	}

	internal void CloseAllForms()
	{
		if (container.Components.Count == 0)
		{
			return;
		}
		foreach (Form form in OpenForms)
		{
			form.Close();
		}
		// Disposing the container disposes the forms it holds. A fresh container keeps the manager
		// usable afterwards, and the notification then reports 0.
		container.Dispose();
		container = new Container();
		AppState2.RaiseNotified(this, AppEvent.WindowCountChanged, container.Components.Count);
	}

	internal void TileForms()
	{
		Screen[] allScreens = Screen.AllScreens;
		for (int i = 0; i < allScreens.Length; i++)
		{
			Screen targetScreen = allScreens[i];
			int count = OpenForms.Count((Form e) => Screen.FromControl(e).Equals(targetScreen));
			// A screen holding zero or one form is left alone.
			if (count <= 1)
			{
				continue;
			}
			// Rows is the floor of the square root and columns rounds up. For example, 5 forms
			// give 2 rows and 3 columns, each cell a third of the working width and half its
			// height, filled left to right and then downward.
			int rows = (int)Math.Sqrt(count);
			int columns = (int)Math.Ceiling((double)count / (double)rows);
			Size size = new Size(targetScreen.WorkingArea.Width / columns, targetScreen.WorkingArea.Height / rows);
			int index = 0;
			foreach (Form item in OpenForms)
			{
				if (Screen.FromControl(item).Equals(targetScreen))
				{
					item.Left = targetScreen.WorkingArea.X + index % columns * size.Width;
					item.Top = targetScreen.WorkingArea.Y + index / columns * size.Height;
					item.Size = size;
					index++;
				}
			}
		}
	}

	private void AppState_Notified(object sender, ValueChangedEventArgs e)
	{
		switch (e.Source)
		{
		case AppEvent.ProjectClosed:
		case AppEvent.ApplicationClosing:
			if (SharedHost != null)
			{
				SharedHost.Dispose();
				SharedHost = null;
			}
			break;
		}
	}

	internal WindowManager()
	{
		AppState2.Notified += AppState_Notified;
	}

	private void Panel_CloseRequested(object sender, EventArgs e)
	{
		Form form = sender as Form;
		// Removing the form before renumbering lets the remaining captions stay consecutive from
		// 1.
		container.Remove(form);
		RenumberWindows();
		AppState2.RaiseNotified(this, AppEvent.WindowCountChanged, container.Components.Count);
	}

	private void OpenModelView(in BlockStats stats, ChunkIndexTable? chunks)
	{
		ModelViewPanel panel = new ModelViewPanel(in stats, chunks);
		panel.CloseRequested += Panel_CloseRequested;
		Form owner = AppState2.MainForm;
		container.Add(panel);
		RenumberWindows();
		panel.Show(owner);
		AppState2.RaiseNotified(this, AppEvent.WindowCountChanged, container.Components.Count);
	}

	private void RenumberWindows()
	{
		int number = 1;
		foreach (Form form in OpenForms)
		{
			form.Text = Resources.gov + ResourceStrings.Get(38365) + TextFormatter.FormatInteger(number);
			number++;
		}
	}
}
