/*
 * Holds a registration response item: terminal code, member id and name, language, timezone and a
 * selectedMegamiType integer.
 */
using UnityEngine;

namespace Velnelix.ServerResponse
{
	public class DataRegister : LocalStorage<DataRegister>
	{
		[System.Serializable]
		public class Item
		{
			public string terminal_code;
			public string member_id;
			public string language;
			public string timezone;
			public string member_name;
			public int selectedMegamiType;
		}

		public Item item;
	}
}
