/*
 * Describes diamond shop entries: each Item pairs display text and a diamond cost with an API
 * name, delegates that build the confirm and success messages, a callback that receives the API
 * response, and a purchasable item.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataDiamondShop
{
    public List<Item> items;

    public class Item
    {
        public delegate void APICallback(ResponseData response);

        public delegate string GenerateConfirmMessage();

        public delegate string GenerateSuccessMessage();

        public string itemIconCode;
        public string itemName;
        public string itemIntroduce;
        public string api;
        public int diamondCost;
        public string diamondCostString;
        public int itemCount;
        public GenerateConfirmMessage generateConfirmMessage;
        public GenerateSuccessMessage generateSuccessMessage;
        public APICallback apiCallback;
        public PurchasableItem item;
    }
}
