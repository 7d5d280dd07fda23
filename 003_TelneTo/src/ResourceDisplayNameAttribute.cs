/*
 * A DisplayName attribute whose shown name is computed once, in the constructor, by passing the
 * key twice to Localizer.e; Key keeps the original key.
 */
using System;
using System.ComponentModel;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public sealed class ResourceDisplayNameAttribute : DisplayNameAttribute
{
	private readonly string displayName;

	private readonly string key;

	public override string DisplayName => displayName;

	public string Key => key;

	public ResourceDisplayNameAttribute(string key)
	{
		this.key = key;
		displayName = Localizer.e(key, key);
	}
}
