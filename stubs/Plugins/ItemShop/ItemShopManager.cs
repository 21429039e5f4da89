// Stand-in for the maker's item-shop catalog client (its server can't be had): serves the catalog from Plugins/ItemShop/catalog.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ItemShop
{
	/// <summary>
	/// One catalog entry: currencies are "Credits" or "Premium", a missing price slot is empty.
	/// </summary>
	public class Item
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Currency1 { get; set; }
		public string Currency2 { get; set; }
		public float Price1 { get; set; }
		public float Price2 { get; set; }
		public bool IsOnDiscount { get; set; }
		public string Discount { get; set; }
		public int Quantity { get; set; }

		public Item()
		{
			Discount = string.Empty;
		}
	}

	public class ItemCollection : List<Item>
	{
	}

	public class ItemShopManager
	{
		/// <summary>
		/// The whole catalog, read anew on each call; null when the catalog can't be read, as when
		/// the server does not answer.
		/// </summary>
		public static ItemCollection GetAllItems()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Plugins", "ItemShop", "catalog.json");
			try
			{
				return JsonSerializer.Deserialize<ItemCollection>(File.ReadAllText(path));
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogWarning("ItemShop: catalog not read: " + e.Message);
				return null;
			}
		}
	}
}
