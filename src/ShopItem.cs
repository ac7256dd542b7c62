using UnityEngine;

namespace ZalleTor.Extensions
{
    public class ShopItem
    {
        public string id;
        public string name;
        public int buyCount;
        public int maxCount;

        // How many have been bought, saved under the item's id.
        public int CurrentCount
        {
            get => PlayerPrefs.GetInt(id);
            set => PlayerPrefs.SetInt(id, value);
        }
    }
}
