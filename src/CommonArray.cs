/*
 * A serializable list of transforms: the registries of girls, missions, plots, squads, units,
 * covers, doors, spawners, storage items, weapon mods and keybinding buttons. AddItemDifferentName
 * adds only when no item of that name is listed yet, GetItemWithName returns the first item of
 * that name, and ArrangeItems drops the entries whose object has been destroyed or left empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CommonArray
{
	public List<Transform> items = new List<Transform>();

	public void AddItem(Transform item)
	{
		items.Add(item);
	}

	public void AddItemDifferentName(Transform item)
	{
		if (!GetItemWithName(item.name))
		{
			items.Add(item);
		}
	}

	public void RemoveItem(Transform item)
	{
		items.Remove(item);
	}

	public Transform GetItemWithName(string itemName)
	{
		foreach (Transform item in items)
		{
			if (item && item.name == itemName)
			{
				return item;
			}
		}
		return null;
	}

	public bool CheckItem(Transform item)
	{
		return item && items.Contains(item);
	}

	public void ClearItems()
	{
		items.Clear();
	}

	public void ArrangeItems()
	{
		items.RemoveAll(item => !item);
	}
}
