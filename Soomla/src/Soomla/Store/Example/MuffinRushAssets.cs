/*
 * Declares the store catalogue as static fields and hands it over through the IStoreAssets
 * methods. It defines one currency, six market-bought packs that add that currency, four
 * single-use goods priced in it and grouped in one category, and a lifetime no-ads item bought
 * through the market. Items refer to one another by item-ID strings, so the currency ID used in
 * pack definitions and prices must equal MUFFIN_CURRENCY_ITEM_ID. The ID constants are const, so
 * they are available to the static initializers that use them regardless of field order.
 */
using System.Collections.Generic;

namespace Soomla.Store.Example
{
    /**
     * This is the definition of all the assets that play a part in this game.
     */
    public class MuffinRushAssets : IStoreAssets
    {
        /// <summary>
        /// Item ID shared by the currency, every pack's target currency and every good's price.
        /// </summary>
        public const string MUFFIN_CURRENCY_ITEM_ID = "currency_coins";

        public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency(
            "Muffins",
            "",
            MUFFIN_CURRENCY_ITEM_ID
            );

        public const string TENMUFF_PACK_PRODUCT_ID = "coinspack_1";

        /// <summary>
        /// The pack adds 500 units of the currency named by MUFFIN_CURRENCY_ITEM_ID, matching its
        /// display name, and is bought through the market for 0.99.
        /// </summary>
        public static VirtualCurrencyPack TENMUFF_PACK = new VirtualCurrencyPack(
            "500 Coins",
            "Test refund of an item",
            TENMUFF_PACK_PRODUCT_ID,
            500,
            MUFFIN_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(TENMUFF_PACK_PRODUCT_ID, 0.99)
            );

        public const string FIFTYMUFF_PACK_PRODUCT_ID = "coinspack_2";

        public static VirtualCurrencyPack FIFTYMUFF_PACK = new VirtualCurrencyPack(
            "1500 Coins",
            "Test cancellation of an item",
            FIFTYMUFF_PACK_PRODUCT_ID,
            1500,
            MUFFIN_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(FIFTYMUFF_PACK_PRODUCT_ID, 1.99)
            );

        public const string FOURHUNDMUFF_PACK_PRODUCT_ID = "coinspack_3";

        public static VirtualCurrencyPack FOURHUNDMUFF_PACK = new VirtualCurrencyPack(
            "6000 Coins",
            "Test purchase of an item",
            FOURHUNDMUFF_PACK_PRODUCT_ID,
            6000,
            MUFFIN_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(FOURHUNDMUFF_PACK_PRODUCT_ID, 4.99)
            );

        public const string THOUSANDMUFF_PACK_PRODUCT_ID = "coinspack_4";

        public static VirtualCurrencyPack THOUSANDMUFF_PACK = new VirtualCurrencyPack(
            "13000 Coins",
            "Test item unavailable",
            THOUSANDMUFF_PACK_PRODUCT_ID,
            13000,
            MUFFIN_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(THOUSANDMUFF_PACK_PRODUCT_ID, 8.99)
            );

        public const string THOUSANDMUFF_PACK_B_PRODUCT_ID = "coinspack_5";

        /// <summary>
        /// Packs B and C repeat the 13000 amount and 8.99 price of the previous pack under their
        /// own product IDs.
        /// </summary>
        public static VirtualCurrencyPack THOUSANDMUFF_PACK_B = new VirtualCurrencyPack(
            "13000 Coins",
            "Test item unavailable",
            THOUSANDMUFF_PACK_B_PRODUCT_ID,
            13000,
            MUFFIN_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(THOUSANDMUFF_PACK_B_PRODUCT_ID, 8.99)
            );

        public const string THOUSANDMUFF_PACK_C_PRODUCT_ID = "coinspack_6";

        public static VirtualCurrencyPack THOUSANDMUFF_PACK_C = new VirtualCurrencyPack(
            "13000 Coins",
            "Test item unavailable",
            THOUSANDMUFF_PACK_C_PRODUCT_ID,
            13000,
            MUFFIN_CURRENCY_ITEM_ID,
            new PurchaseWithMarket(THOUSANDMUFF_PACK_C_PRODUCT_ID, 8.99)
            );

        public const string MUFFINCAKE_ITEM_ID = "fruit_cake";

        /// <summary>
        /// A single-use good bought with 225 units of the currency rather than through the market.
        /// </summary>
        public static VirtualGood MUFFINCAKE_GOOD = new SingleUseVG(
            "Fruit Cake",
            "Customers buy a double portion on each purchase of this cake",
            MUFFINCAKE_ITEM_ID,
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 225)
            );

        public const string PAVLOVA_ITEM_ID = "pavlova";

        public static VirtualGood PAVLOVA_GOOD = new SingleUseVG(
            "Pavlova",
            "Gives customers a sugar rush and they call their friends",
            PAVLOVA_ITEM_ID,
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 175)
            );

        public const string CHOCLATECAKE_ITEM_ID = "chocolate_cake";

        public static VirtualGood CHOCLATECAKE_GOOD = new SingleUseVG(
            "Chocolate Cake",
            "A classic cake to maximize customer satisfaction",
            CHOCLATECAKE_ITEM_ID,
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 250)
            );

        public const string CREAMCUP_ITEM_ID = "cream_cup";

        public static VirtualGood CREAMCUP_GOOD = new SingleUseVG(
            "Cream Cup",
            "Increase bakery reputation with this original pastry",
            CREAMCUP_ITEM_ID,
            new PurchaseWithVirtualItem(MUFFIN_CURRENCY_ITEM_ID, 50)
            );

        /// <summary>
        /// The category lists goods by item ID. The no-ads item is not part of it.
        /// </summary>
        public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory("General", new List<string>(new string[]{MUFFINCAKE_ITEM_ID, PAVLOVA_ITEM_ID, CHOCLATECAKE_ITEM_ID, CREAMCUP_ITEM_ID}));

        public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
        /// <summary>
        /// A lifetime good bought through the market for 0.99.
        /// </summary>
        public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
            "No Ads",
            "No More Ads!",
            NO_ADS_LIFETIME_PRODUCT_ID,
            new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)
            );

        #region IStoreAssets implemented

        /// <summary>
        /// The store uses this number to tell whether the catalogue definition has changed.
        /// </summary>
        public int GetVersion() {
            return 1;
        }

        public VirtualCurrency[] GetCurrencies() {
            return new VirtualCurrency[]{MUFFIN_CURRENCY};
        }

        /// <summary>
        /// Includes the no-ads item alongside the four single-use goods.
        /// </summary>
        public VirtualGood[] GetGoods() {
            return new VirtualGood[]{MUFFINCAKE_GOOD, PAVLOVA_GOOD, CHOCLATECAKE_GOOD, CREAMCUP_GOOD, NO_ADS_LTVG};
        }

        public VirtualCurrencyPack[] GetCurrencyPacks() {
            // Lists all six packs, including the two that duplicate the 13000 offer.
            return new VirtualCurrencyPack[]{ TENMUFF_PACK, FIFTYMUFF_PACK, FOURHUNDMUFF_PACK, THOUSANDMUFF_PACK, THOUSANDMUFF_PACK_B, THOUSANDMUFF_PACK_C};
        }

        public VirtualCategory[] GetCategories() {
            return new VirtualCategory[]{ GENERAL_CATEGORY };
        }

        #endregion
    }
}
