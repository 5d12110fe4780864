/*
 * The App Store purchases that the server has not yet confirmed, saved for the player as
 * "orderId:receipt" entries by the StoreKit purchase callback. SendOrders sends each receipt to be
 * verified (45_1); the server's 45_32 names an order done and RemoveOrder drops it. Only the iOS
 * build's scene holds one, so elsewhere Instance stays null.
 */
using System;
using System.IO;
using com.game.Public.LocalVar;
using Proto;
using UnityEngine;

namespace com.game.module.Mall
{
    public class IOSPaymentManager : MonoBehaviour
    {
        private const string ORDER_LIST = "IOS_Pay_Order_List";
        private static readonly char[] spl = { '#' };

        public static IOSPaymentManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        private string[] Orders()
        {
            return LocalVarManager.GetString(ORDER_LIST, string.Empty).Split(spl, StringSplitOptions.RemoveEmptyEntries);
        }

        public void SendOrders()
        {
            foreach (string order in Orders())
            {
                MemoryStream stream = new MemoryStream();
                Module_45.write_45_1(stream, order.Substring(order.IndexOf(':') + 1));
                AppNet.gameNet.send(stream, 45, 1);
            }
        }

        public void RemoveOrder(string orderId)
        {
            string kept = string.Empty;
            foreach (string order in Orders())
            {
                if (!order.StartsWith(orderId + ":"))
                    kept += (kept == string.Empty ? string.Empty : "#") + order;
            }
            LocalVarManager.SetString(ORDER_LIST, kept);
        }
    }
}
