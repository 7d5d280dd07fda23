/*
 * Copies the button, click count and wheel delta of a WinForms MouseEventArgs into read-only event
 * data; the pointer position is not kept.
 */
using System;
using System.Windows.Forms;

public class MouseEventDetails : EventArgs
{
	private readonly MouseButtons buttons;

	private readonly int clicks;

	private readonly int delta;

	public MouseButtons Button => buttons;

	public int Clicks => clicks;

	public int Delta => delta;

	public MouseEventDetails(MouseEventArgs mouseEventArgs)
	{
		buttons = mouseEventArgs.Button;
		clicks = mouseEventArgs.Clicks;
		delta = mouseEventArgs.Delta;
	}
}
