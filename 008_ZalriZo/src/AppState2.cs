/*
 * Holds application-wide state in static fields behind plain get/set properties: status text,
 * theme name, logo choice, two Settings2 instances, the main form, an AppState tracker, a
 * WindowManager and a ToolStrip. The static constructor runs once per application domain, before
 * first use. It seeds the status text from the resource string table and creates the
 * ProjectSession and ToolStrip, which have getters only. RaiseNotified broadcasts a
 * ValueChangedEventArgs to every subscriber of Notified.
 */
using System;
using System.Windows.Forms;
using ButtonBar = System.Windows.Forms.ToolStrip;
using __nddb2ee5d167e3970d20fedf3 = Settings2;

internal static partial class AppState2
{
	internal static event EventHandler<ValueChangedEventArgs> Notified;

	internal static string StatusText
	{
		get
		{
			return statusText;
		}
		set
		{
			statusText = value;
		}
	}
	internal static string ThemeName
	{
		get
		{
			return themeName;
		}
		set
		{
			themeName = value;
		}
	}
	internal static bool UseAltLogo
	{
		get
		{
			return useAltLogo;
		}
		set
		{
			useAltLogo = value;
		}
	}
	/// <summary>
	/// The alias type is Settings2, so Preferences and Session share a type but use separate
	/// fields.
	/// </summary>
	internal static __nddb2ee5d167e3970d20fedf3 Preferences
	{
		get
		{
			return bft;
		}
		set
		{
			bft = value;
		}
	}
	internal static Settings2 Session
	{
		get
		{
			return session;
		}
		set
		{
			session = value;
		}
	}
	internal static ProjectSession Locale
	{
		get
		{
			return locale;
		}
	}
	internal static Form MainForm
	{
		get
		{
			return mainForm;
		}
		set
		{
			mainForm = value;
		}
	}
	internal static AppState Tracker
	{
		get
		{
			return tracker;
		}
		set
		{
			tracker = value;
		}
	}
	internal static WindowManager Config
	{
		get
		{
			return config;
		}
		set
		{
			config = value;
		}
	}
	internal static ButtonBar Buttons
	{
		get
		{
			return bfz;
		}
	}
	/// <summary>
	/// Copies the delegate to a local first, so a handler removed between the null check and the
	/// call cannot cause a NullReferenceException. With no subscribers it does nothing, and value
	/// defaults to null.
	/// </summary>
	internal static void RaiseNotified(object sender, AppEvent appEvent, object value = null)
	{
		EventHandler<ValueChangedEventArgs> eventHandler = Notified;
		if (eventHandler == null)
		{
			return;
		}
		eventHandler(sender, new ValueChangedEventArgs(appEvent, value));
	}

	private static string statusText;

	private static string themeName;

	private static bool useAltLogo;

	private static Settings2 session;

	private static readonly ProjectSession locale;

	private static Form mainForm;

	private static AppState tracker;

	private static WindowManager config;

	static AppState2()
	{
		statusText = ResourceStrings.fzy(48196);
		locale = new ProjectSession();
		bfz = new ButtonBar();
	}
}
