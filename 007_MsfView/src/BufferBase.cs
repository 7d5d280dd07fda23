using MsfView;
using MsfView.Drawer;
internal interface BufferBase
{
	void Flush();
	/// <summary>
	/// Render receives the view's rendering event arguments and a GLDrawBuffer.
	/// </summary>
	void Render(GLViewRenderingEventArgs e, GLDrawBuffer buffer);
}
