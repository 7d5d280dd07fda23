/*
 * Contract for view layers drawn, painted and closed against a GLViewContext, reporting when
 * drawing is finished.
 */
using OpenTK.Graphics.OpenGL4;
namespace MsfView.ViewLayer
{
	public interface IGLViewLayer
	{
		bool DrawFinished
		{
			get;
		}
		void Draw(GLViewContext glContext, int times);
		void Paint(GLViewContext glContext);
		void Close();
	}
}
