using System.Collections.Generic;
using UnityEngine;

#if UNITY_ANDROID
using Soomla.Store.Android;
#endif

using Soomla;

namespace Soomla.Store.Example
{
    /// <summary>
    /// This class is an example of how to implement the StoreEventHandler
    /// </summary>
    public class ExampleEventHandler
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExampleEventHandler()
        {
            // Attaching to all events
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnMarketRefund += onMarketRefund;
            StoreEvents.OnItemPurchased += onItemPurchased;
            StoreEvents.OnGoodEquipped += onGoodEquipped;
            StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
            StoreEvents.OnGoodUpgrade += onGoodUpgrade;
            StoreEvents.OnBillingSupported += onBillingSupported;
            StoreEvents.OnBillingNotSupported += onBillingNotSupported;
            StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
            StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
            StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
            StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
            StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnIabServiceStarted += onIabServiceStarted;
            StoreEvents.OnIabServiceStopped += onIabServiceStopped;
        }


        /// <summary>
        /// Called when a store error occurs.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        public void onUnexpectedStoreError(int errorCode)
        {
            SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
            Message(null, "ExampleEventHandler: "+errorCode);
            gameCenter.purchaseItems.purchaseFinished.loading = false;
        }

        /// <summary>
        /// Called when a purchase is made.
        /// </summary>
        public void onMarketPurchase(
                PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra)
        {
            string orderId = string.Empty, purchaseToken = string.Empty;
            if (extra.ContainsKey("orderId"))
                orderId = extra["orderId"];
            if (extra.ContainsKey("purchaseToken"))
                purchaseToken = extra["purchaseToken"];
            if (orderId == purchaseToken && payload == "prilafen999")
            {
                int Coins = gameCenter.purchaseItems.getCoinsItems(pvi.ItemId);
                gameCenter.purchaseItems.AddCoins(Coins);
                gameCenter.purchaseItems.purchaseFinished.finished = true;
                gameCenter.purchaseItems.purchaseFinished.coinsT = Coins;
                Message(null, pvi.ItemId +"\n"+ pvi.Name +"\n"+ orderId +"\n"+ purchaseToken +"\n"+ payload );

                gameCenter.removeAds = true;

                if (AdadPlugin.adadBannerView) { AdadPlugin.adadBannerView.BannerViewActive(false); }
            }
            gameCenter.purchaseItems.purchaseFinished.loading = false;
        }

        private void Message(PurchasableVirtualItem pvi, string message)
        {
            if (pvi != null)
            {
                gameCenter.purMessage += message + "\n";
                gameCenter.purMessage += pvi.ItemId + "\n";
                gameCenter.purMessage += pvi.Name + "\n";
            }
            else
            {
                gameCenter.purMessage += message + "\n";
            }
        }


        /// <summary>
        /// Called when a refund is given.
        /// </summary>
        public void onMarketRefund(PurchasableVirtualItem pvi)
        {
        }

        /// <summary>
        /// Called when a non-purchasable item is purchased.
        /// </summary>
        public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
        {
        }

        /// <summary>
        /// Called when a VirtualGood is equipped.
        /// </summary>
        public void onGoodEquipped(EquippableVG good)
        {
        }

        /// <summary>
        /// Called when a VirtualGood gets unequipped.
        /// </summary>
        public void onGoodUnequipped(EquippableVG good)
        {
        }

        /// <summary>
        /// Called when a VirtualGood from VirtualGoodsWithUpgrades gets upgraded.
        /// </summary>
        public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
        {
        }

        /// <summary>
        /// Called when resource billing is supported. Relevant only for Android.
        /// </summary>
        public void onBillingSupported()
        {
            Message(null, "onBillingSupported");
        }

        /// <summary>
        /// Called when resource billing is not supported. Relevant only for Android.
        /// </summary>
        public void onBillingNotSupported()
        {
            Message(null, "onBillingNotSupported");
        }       

        /// <summary>
        /// Called when the market purchase process for a certain item has started
        /// </summary>
        public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
        {
            Message(pvi, "onMarketPurchaseStarted");
            gameCenter.purchaseItems.purchaseFinished.loading = true;
        }

        /// <summary>
        /// Called when a purchase process for a certain item has started
        /// </summary>
        public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
        {
            Message(pvi,"onItemPurchaseStarted");
            gameCenter.purchaseItems.purchaseFinished.loading = true;
        }

        /// <summary>
        /// Called when a certain market purchase proccess was cancelled
        /// </summary>
        public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
            Message(pvi, "onMarketPurchaseCancelled");
            gameCenter.purchaseItems.purchaseFinished.loading = false;
        }

        /// <summary>
        /// Called when a certain market purchase is deferred.
        /// This is a flow initiated by the Android Marketplace due to parental control settings.
        /// This only happens on the Android platform.
        /// </summary>
        public void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload)
        {
            Message(pvi, "onMarketPurchaseDeferred");
            gameCenter.purchaseItems.purchaseFinished.loading = false;
        }

        /// <summary>
        /// Called when a certain virtual currency balance has changed
        /// </summary>
        public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
        {
            gameCenter.purchaseItems.purchaseFinished.loading = false;
        }

        /// <summary>
        /// Called when a certain virtual good balance has changed
        /// </summary>
        public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
        {
            gameCenter.purchaseItems.purchaseFinished.loading = false;
        }

        /// <summary>
        /// Called when the a Restore Transactions process has been started.
        /// This flow only works in iOS and for non-consumable purchases (and of
        /// course for subscriptions).
        /// </summary>
        public void onRestoreTransactionsStarted()
        {
            Message(null, "onRestoreTransactionsStarted");
        }

        /// <summary>
        /// Called when a Restore Transactions process has finished.
        /// </summary>
        /// <param name="success">
        /// If set to true the restore process was successful.
        /// If set to false an error occurred.
        /// </param>
        public void onRestoreTransactionsFinished(bool success)
        {
            Message(null, "onRestoreTransactionsFinished: " + success);
        }

        /// <summary>
        /// Called when a the verification process has been Started
        /// </summary>
        public void onVerificationStarted(PurchasableVirtualItem pvi)
        {
            Message(pvi, "onVerificationStarted");
        }

        /// <summary>
        /// Called when a SoomlaStore initalized
        /// </summary>
        public void onSoomlaStoreInitialized()
        {
            Message(null, "onSoomlaStoreInitialized");
        }

        /// <summary>
		/// Called when a IAB service is started
        /// This event is only used on Android.
		/// </summary>
        public void onIabServiceStarted() { }

        /// <summary>
        /// Called when a IAB service is stopped.
        /// This event is only used on Android.
        /// </summary>
        public void onIabServiceStopped() { }
    }
}
