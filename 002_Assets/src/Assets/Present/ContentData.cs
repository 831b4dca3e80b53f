using System;
using UnityEngine;

namespace Present
{
    public class ContentData
    {
        public int PresentType;
        public string ItemName;
        public string ItemDesc;
        public string LimitTime;
        public string present_value;
        public Action<Action<Transform>> GetIcon;
        public Action<Action> Receive;
        public Action RemoveIcon;
    }
}
