/*
 * Holds a login response item: an access token and an in_review integer.
 */
using UnityEngine;

namespace Velnelix.ServerResponse
{
	public class DataLogin : LocalStorage<DataLogin>
	{
		public class Item
		{
			public string access_token;
			public int in_review;
		}

		public Item item;
	}

}
