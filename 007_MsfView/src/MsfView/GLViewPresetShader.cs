/*
 * Names the preset shaders a view may use, from Basic through Test.
 */
namespace MsfView
{
	public enum GLViewPresetShader
	{
		Basic, Normal, SingleColor, SingleColorNormal, Texture, ScreenTexture, Test
	}
}
