/*
 * Handles successful shop purchases while the component is enabled: it subscribes to the static
 * Shop.onBuySuccess event in OnEnable and unsubscribes in OnDisable and OnDestroy. Each purchase
 * is mapped by item id to a gold award or a week-long ad removal, then logged.
 */
using ZalleTor.Extensions;
using UnityEngine;

public class ShopListener : MonoBehaviour
{
    #region Variables
    #endregion

    #region Properties
    #endregion

    #region Public methods

    #endregion

    #region Private methods

    /// <summary>
    /// Pairs with OnDisable, so a disabled listener receives no purchase callbacks.
    /// </summary>
    protected virtual void OnEnable()
    {
        Shop.onBuySuccess += OnBuySuccess;
    }

    protected virtual void OnDisable()
    {
        Shop.onBuySuccess -= OnBuySuccess;
    }

    protected virtual void OnDestroy()
    {
        // Removing a handler that is not subscribed does nothing, so repeating this after
        // OnDisable has no effect.
        Shop.onBuySuccess -= OnBuySuccess;
    }

    #endregion

    #region Protected methods

    protected virtual void OnBuySuccess(ShopItem item)
    {
        // Ids not matched below get no action but are still logged.
        switch (item.id)
        {
            case "Gold1":
                // Each of the five gold cases passes item.buyCount as the gold amount.
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold2":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold3":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold4":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold5":
                AchievementsManager.AddGold(item.buyCount);
                break;
			case "RemoveBannerAdsWeek":
				AdsManager.Instance.DisableAds(AdsManager.AdType.Banner, AdsManager.PeriodType.Week);
				break;
			case "RemoveInterstitialAdsWeek":
				AdsManager.Instance.DisableAds(AdsManager.AdType.Interstitial, AdsManager.PeriodType.Week);
				break;
			
        }

        // Placeholder {1} is used twice, so the item name appears twice.
        print(string.Format("[ShopListener] Was bought {0} {1}. Current count of {1} - {2} / {3}", item.buyCount, item.name, item.CurrentCount, item.maxCount));
    }

    #endregion
}
