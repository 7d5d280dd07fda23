using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1Command;

/// <summary>
/// The recent-projects list: the paths (newest first) kept in the user settings store, and the
/// links of the menu that shows them, one per path with the path as its text.
/// </summary>
internal sealed class CommandMenuBuilder
{
	private const int MaxItems = 10;

	private readonly C1CommandMenu menu;

	private readonly SettingsStore store;

	private readonly string key;

	private readonly List<string> items;

	internal CommandMenuBuilder(C1CommandMenu menu, SettingsStore store, string key)
	{
		this.menu = menu;
		this.store = store;
		this.key = key;
		items = store.GetString(key, string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
	}

	/// <summary>
	/// The remembered paths, newest first.
	/// </summary>
	internal IEnumerable<string> PageNames => items;

	/// <summary>
	/// Puts the path at the top of the list (moving it there if it is already listed).
	/// </summary>
	internal void AddItem(string path)
	{
		items.RemoveAll(e => string.Equals(e, path, StringComparison.OrdinalIgnoreCase));
		items.Insert(0, path);
		if (items.Count > MaxItems)
		{
			items.RemoveRange(MaxItems, items.Count - MaxItems);
		}
		Save();
	}

	internal void RemoveItem(string path)
	{
		items.RemoveAll(e => string.Equals(e, path, StringComparison.OrdinalIgnoreCase));
		Save();
	}

	/// <summary>
	/// Replaces the menu's links with one per listed path, each running click.
	/// </summary>
	internal void Rebuild(ClickEventHandler click)
	{
		Clear();
		foreach (string path in items)
		{
			C1Command command = new C1Command { Text = path };
			command.Click += click;
			menu.CommandLinks.Add(new C1CommandLink { Command = command });
		}
	}

	/// <summary>
	/// Takes the links off the menu; the list itself stays stored.
	/// </summary>
	internal void Clear()
	{
		foreach (C1CommandLink link in menu.CommandLinks)
		{
			link.Command?.Dispose();
		}
		menu.CommandLinks.Clear();
	}

	private void Save()
	{
		store.SetValue(key, string.Join("|", items));
		store.Save();
	}
}
