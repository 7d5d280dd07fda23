using System.IO;

namespace MsfView
{
	/// <summary>
	/// The GL view's hidden string table (shader names, shader resource names, messages). The
	/// table itself is not in the repository: each entry reads as a visible marker made from its
	/// id, and the shader resources are embedded under those markers.
	/// </summary>
	internal static class ST
	{
		static string Marker(string id) => "[#" + id + "]";

		public static string GLViewShaderRootName => Marker(nameof(GLViewShaderRootName));
		public static string GLViewShaderNotFound => Marker(nameof(GLViewShaderNotFound));
		public static string GLViewDrawFormatNotFound => Marker(nameof(GLViewDrawFormatNotFound));

		public static string GLViewShaderBasic => Marker(nameof(GLViewShaderBasic));
		public static string GLViewShaderNormal => Marker(nameof(GLViewShaderNormal));
		public static string GLViewShaderSingleColor => Marker(nameof(GLViewShaderSingleColor));
		public static string GLViewShaderSingleColorNormal => Marker(nameof(GLViewShaderSingleColorNormal));
		public static string GLViewShaderTexture => Marker(nameof(GLViewShaderTexture));
		public static string GLViewShaderScreenTexture => Marker(nameof(GLViewShaderScreenTexture));
		public static string GLViewShaderTest => Marker(nameof(GLViewShaderTest));

		public static string GLViewShaderBasicVert => Marker(nameof(GLViewShaderBasicVert));
		public static string GLViewShaderBasicFrag => Marker(nameof(GLViewShaderBasicFrag));
		public static string GLViewShaderNormalVert => Marker(nameof(GLViewShaderNormalVert));
		public static string GLViewShaderNormalFrag => Marker(nameof(GLViewShaderNormalFrag));
		public static string GLViewShaderSingleColorVert => Marker(nameof(GLViewShaderSingleColorVert));
		public static string GLViewShaderSingleColorNormalVert => Marker(nameof(GLViewShaderSingleColorNormalVert));
		public static string GLViewShaderTextureVert => Marker(nameof(GLViewShaderTextureVert));
		public static string GLViewShaderTextureFrag => Marker(nameof(GLViewShaderTextureFrag));
		public static string GLViewShaderScreenTextureVert => Marker(nameof(GLViewShaderScreenTextureVert));
		public static string GLViewShaderTestVert => Marker(nameof(GLViewShaderTestVert));
		public static string GLViewShaderTestFrag => Marker(nameof(GLViewShaderTestFrag));
	}
}

namespace Msf
{
	/// <summary>
	/// The view library's hidden resource strings: each reads as a visible marker made from its
	/// id, the tile cache path (W10593) and the download addresses included.
	/// </summary>
	internal static class Resources
	{
		static string Marker(string id) => "[#" + id + "]";

		public static string GLView_CannotFindOpenglContext => Marker(nameof(GLView_CannotFindOpenglContext));
		public static string W10512 => Marker(nameof(W10512));
		public static string W10593 => Marker(nameof(W10593));
		public static string S10613 => Marker(nameof(S10613));
		public static string S10815 => Marker(nameof(S10815));
		public static string S10915 => Marker(nameof(S10915));
		public static string S10916 => Marker(nameof(S10916));
		public static string S10979 => Marker(nameof(S10979));
		public static string S10994 => Marker(nameof(S10994));
		public static string S10807 => Marker(nameof(S10807));
	}
}
