using UnityEngine;
using System.Collections.Generic;
// Item Inventory, is an item providing system where you can add items, get items, remove items, items can be consumable too - basically it is inventory
public static class inventory_player_manager 
{
	/// <summary>
	/// Shared for the whole game; items are plain strings and duplicates count separately.
	/// </summary>
	private static List<string> lsInventory = new List<string>();
	private static Dictionary<string, int> hk;
	
	// Is Returning TRUE if is in the Inventory,
	// Is Returning FALSE if is not in the Inventory	
	public static bool HasItem(string psItem)
	{
		foreach (string _item in lsInventory)
		{
			if (psItem == _item)
			{
				return true;
			}
		}
		return false;
	}
	
	public static int HasHowMany(string psItem)
	{
		int count = 0;
		foreach (string _item in lsInventory)
		{
			if (psItem == _item)
			{
				count ++;
			}
		}
		return count;
	}
	
	// Adding the Item
	public static void AddItem(string psItem)
	{
		lsInventory.Add (psItem);		
	}
	
	// Removing the Item
	public static void RemoveItem(string psItem)
	{
		foreach (string _item in lsInventory)
		{
			if (psItem == _item)
			{		
				// Removes only one copy; break is needed since the list changed during
				// enumeration.
				lsInventory.Remove (_item);
				break;
			}
		}
	}
	
	public static void RemoveAllOfItem(string psItem)
	{
		while (inventory_player_manager.HasItem(psItem))
			inventory_player_manager.RemoveItem(psItem);
	}
	
	public static void ListItems()
	{
		foreach (string _item in lsInventory)
		{
			if (Debug.isDebugBuild) Debug.Log(_item + "\n");
		}
	}
	
	// This function is for consumable items
	// BECAUSE THE CONSUMING WILL MODIFY ITEMS
	public static void UseItem(string psItem)
	{
		switch(psItem)
		{
			// Keys are only breakable
			case "Key":
				// One chance in six that a used key breaks.
				if (Random.Range(0, 6) == 1)
				{
					if (Debug.isDebugBuild) Debug.Log("Shit, the key broke.");
					inventory_player_manager.RemoveItem("Key");
				}
				break;
			default:
				break;
		}
	}
	
	public static void ClearInventory()
	{
		lsInventory.Clear();
	}
}
