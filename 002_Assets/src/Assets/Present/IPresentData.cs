using System;
using UnityEngine;
using Velnelix.ServerAccess;

namespace Present
{
    public interface IPresentData
    {
        string GetName(string code);

        void GetIcon(string code, Action<Transform> callBack);

        void RemoveIcon();

        void SuccessHandler(PresentWithdraw.DataPresentWithdrawResponse data);
    }
}
