/*
 * Marks a string array field whose entries are one text per language, indexed as
 * UISettings.language is. The optional key names the text for localization tools.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class MultilingualAttribute : Attribute
{
	public string key;

	public MultilingualAttribute()
	{
	}

	public MultilingualAttribute(string key)
	{
		this.key = key;
	}
}
