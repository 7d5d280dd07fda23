using MsfView;
using MsfView.Drawer;
internal interface BufferBase
{
	void FinishAdding();
	/// <summary>
	/// Draw receives the view's rendering event arguments and a GLDrawBuffer.
	/// </summary>
	void Draw(GLViewRenderingEventArgs e, GLDrawBuffer buffer);
}
