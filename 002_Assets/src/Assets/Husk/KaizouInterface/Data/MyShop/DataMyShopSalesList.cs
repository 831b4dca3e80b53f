/*
 * Holds a list of sale listings, each describing the offering member, the item offered, its price
 * and when the offer ends. Every field is a string, including levels, price and expiry, so callers
 * parse them as needed. A listing carries both unit fields and equipment fields.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

//バーゲン一览
public class DataMyShopSalesList : LocalStorage<DataMyShopSalesList>
{
    public List<DataMyShopSales> items;

    public class DataMyShopSales
    {
        public string member_level;                   // 会员のレベル
        public string unit_level;                  // バーゲンに出している整备のレベル
        public string money;                          // 値段
        public string equipment_type;               // 种类
        public string unit_id;                    // バーゲンに出している整备の整备コード      
        public string member_name;                    // 会员名
        public string expire_at;                       // 提供终了时间
        public string equipment_code;               // バーゲンに出している装备品のコード  
        public string member_id;                      // バーゲンを出している会员のコード    
        public string honor_level;                    // 会员の勲章レベル
        public string member_shop_sales_id;         // バーゲンのid
    }
}
