using System;

namespace ZalleTor.Extensions
{
    public static class Shop
    {
        public static event Action<ShopItem> onBuySuccess;

        // Only a paid purchase is counted and reported.
        public static void Buy(ShopItem item)
        {
            if (!Billing.Instance.Purchase(item.id))
                return;
            item.CurrentCount += item.buyCount;
            onBuySuccess?.Invoke(item);
        }
    }
}
