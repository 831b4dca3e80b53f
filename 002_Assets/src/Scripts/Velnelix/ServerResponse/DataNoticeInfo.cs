/*
 * Holds notice counts as strings and converts them to numbers on demand.
 */
using System;

public class DataNoticeInfo
{
    public Item item;

    public class Item
    {
        public string total_count;
		public string present_count;
		public string friend_raid_boss_count;
		public string shop_sales_count;
        public string waiting_person_count;
		public string friend_gift_count;

        public int sum()
        {
            // Only presents, friend gifts and shop sales are counted: "2", "1" and "0" give 3,
            // which is stored back into total_count as "3". Parse throws on null or non-numeric
            // text.
            int counts = Int32.Parse(this.present_count) +
                         Int32.Parse(this.friend_gift_count) +
                         Int32.Parse(this.shop_sales_count);

	        this.total_count = counts.ToString();

            return counts;
        }

        public int updatefriends()
        {
            int totalFriends = Int32.Parse(this.waiting_person_count);
            return totalFriends;
        }
    }
}
