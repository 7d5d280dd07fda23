using System.Reflection;
using System.Resources;

/// <summary>
/// Looks up display texts by key in the running program's resources (Properties.Resources of the
/// entry assembly), for the current UI culture.
/// </summary>
internal static class Localizer
{
	private static ResourceManager manager;

	internal static string e(string key, string fallback)
	{
		Assembly assembly = Assembly.GetEntryAssembly();
		if (assembly == null)
			return fallback;
		if (manager == null)
			manager = new ResourceManager(assembly.GetName().Name + ".Properties.Resources", assembly);
		try
		{
			return manager.GetString(key) ?? fallback;
		}
		catch (MissingManifestResourceException)
		{
			return fallback;
		}
	}
}
