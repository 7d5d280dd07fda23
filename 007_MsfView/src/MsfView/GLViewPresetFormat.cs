/*
 * Names the preset vertex formats: Xyz, XyzRgba and Texture.
 */
namespace MsfView
{
	public enum GLViewPresetFormat
	{
		Xyz, XyzRgba,
		Texture
	}
}
