/*
 * Defines the catalog handed to the Soomla store: a dollar virtual currency, four dollar packs
 * sold for real money, a lifetime no-ads good sold on the market at 1.99, and nineteen lifetime
 * cars bought with dollars. Car prices live in the GoodPrices table and pack prices in
 * CurrencyPacksPrices, and the static packs and goods read those tables while the class is being
 * initialized. LocalStore passes an instance to SoomlaStore.Initialize and uses the item-id
 * constants, the no-ads good and GoodPrices to read balances and test affordability.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// Serves the catalog through its Get methods, each of which builds a new array over the same
	/// static objects.
	/// </summary>
	public class GameStoreAssets : IStoreAssets
	{
		/* Virtual Currencies */
		
		public const string DOLLAR_CURRENCY_ITEM_ID			= "currency_dollar";


		/* Currency Packs */

		public const string SMALL_DOLLARS_PACK_PRODUCT_ID  			= "small_dollars_pack";
		/// <summary>
		/// Each pack's product id string is used both as its item id and as its market product id
		/// in the PurchaseWithMarket below.
		/// </summary>
		public const string AVERAGE_DOLLARS_PACK_PRODUCT_ID 		= "average_dollars_pack";
		public const string BIG_DOLLARS_PACK_PRODUCT_ID    		= "big_dollars_pack";
		public const string HUGE_DOLLARS_PACK_PRODUCT_ID    		= "huge_dollars_pack";

		//Non Consumables

		public const string NO_ADS_LIFETIME_PRODUCT_ID	 			= "no_ads";

		/// <summary>
		/// Holds the dollar price of each car good, keyed by the car's item id. C# runs static
		/// field initializers in text order, so this table must stay declared above the goods that
		/// read it; declared later, it would still be null when they run. LocalStore.CanBuyThisGood
		/// reads the same table, so one edit here changes both the purchase price and the
		/// affordability check.
		/// </summary>
		public static Dictionary<string, int> GoodPrices = new Dictionary<string, int>(){
			{"Cadillac", 30000},
			{"Cadillac2", 40000},
			{"SimpleTruck", 60000},
			{"FordCapri", 15000},
			{"VWVan", 25000},
			{"RetroCar", 25000},
			{"Charger1970", 40000},
			{"BigTruck1", 125000},
			{"Hermes", 30000},
			{"BTR90", 90000},
			{"Infernus", 80000},
			{"BigTruck2", 100000},
			{"Ural", 110000},
			{"NissanArmada", 45000},
			{"Challenger", 40000},
			{"PrisonBus", 100000},
			{"ChevyCamaro83", 100000},
			{"Nascar1", 60000},
			{"WildLandrover", 40000},
				
		};
	
		/// <summary>
		/// Market prices of the four packs by index: 0 small, 1 average, 2 big, 3 huge. For
		/// example, SMALL_DOLLARS_PACK credits 50000 dollars for index 0, 1.99, about 25126 dollars
		/// per unit of price. This array must also stay above the packs because of initialization
		/// order.
		/// </summary>
		public static readonly float[] CurrencyPacksPrices = new float[]{ 1.99f, 3.99f, 6.99f, 9.99f };

		/** Virtual Currencies **/
		
		public static VirtualCurrency DOLLAR_CURRENCY = new VirtualCurrency(
		                                                                         "Dollars",
		                                                                         "",
		                                                                         DOLLAR_CURRENCY_ITEM_ID
		                                                                         );
		
		
		
		/** Currency Packs **/
		
		public static VirtualCurrencyPack SMALL_DOLLARS_PACK = new VirtualCurrencyPack(
		                                                                                  "50000 Dollarss", //name
		                                                                                  "Test refund of an item", // description
		                                                                                  SMALL_DOLLARS_PACK_PRODUCT_ID, // item id
		                                                                                  50000, //50k dollars
		                                                                                  DOLLAR_CURRENCY_ITEM_ID, //currency needed to buy this
		                                                                                  new PurchaseWithMarket(SMALL_DOLLARS_PACK_PRODUCT_ID, CurrencyPacksPrices[0])
		                                                                                  );

		/// <summary>
		/// Credits 120000 dollars for index 1, 3.99, which is about 30075 dollars per unit of
		/// price.
		/// </summary>
		public static VirtualCurrencyPack AVERAGE_DOLLARS_PACK = new VirtualCurrencyPack(
		                                                                                   "120000 Dollarss", //name
		                                                                                   "Test refund of an item", // description
		                                                                                   AVERAGE_DOLLARS_PACK_PRODUCT_ID, // item id
		                                                                                   120000,
		                                                                                   DOLLAR_CURRENCY_ITEM_ID, //currency needed to buy this
		                                                                                    new PurchaseWithMarket(AVERAGE_DOLLARS_PACK_PRODUCT_ID, CurrencyPacksPrices[1])
		                                                                                 );

		/// <summary>
		/// Credits 300000 dollars for index 2, 6.99, which is about 42918 dollars per unit of
		/// price.
		/// </summary>
		public static VirtualCurrencyPack BIG_DOLLARS_PACK = new VirtualCurrencyPack(
		                                                                                    "300000 Dollarss", //name
		                                                                                    "Test refund of an item", // description
		                                                                                    BIG_DOLLARS_PACK_PRODUCT_ID, // item id
		                                                                                    300000,
		                                                                                    DOLLAR_CURRENCY_ITEM_ID, //currency needed to buy this
		                                                                                     new PurchaseWithMarket(BIG_DOLLARS_PACK_PRODUCT_ID, CurrencyPacksPrices[2])
		                                                                                    );

		/// <summary>
		/// Credits the amount argument, 600000 dollars, for index 3, 9.99, which is about 60060
		/// dollars per unit of price.
		/// </summary>
		public static VirtualCurrencyPack HUGE_DOLLARS_PACK = new VirtualCurrencyPack(
		                                                                              "1000000 Dollarss", //name
		                                                                              "It's enough for all!", // description
		                                                                              HUGE_DOLLARS_PACK_PRODUCT_ID, // item id
		                                                                              600000,
		                                                                              DOLLAR_CURRENCY_ITEM_ID, //currency needed to buy this
		                                                                               new PurchaseWithMarket(HUGE_DOLLARS_PACK_PRODUCT_ID, CurrencyPacksPrices[3])
		                                                                              );
		
		
		/** Virtual Categories **/
		
		public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		                                                                            "General", new List<string>() {}
		                                                                            );



				
		
		/* Non consumables Virtual Goods */
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		                                         "No Ads", // name
		                                         "No More Ads!", // description
		                                        NO_ADS_LIFETIME_PRODUCT_ID, // item id
		                                         new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 1.99)
		                                         );

		/// <summary>
		/// A lifetime car bought with dollars for GoodPrices["Cadillac"], 30000. Its name,
		/// description and item id all equal the dictionary key. A key missing from the dictionary
		/// would throw while the type initializes.
		/// </summary>
		public static VirtualGood CAR_CADILLAC_LTVG = new LifetimeVG(
		                                              "Cadillac", // name
		                                              "Cadillac", // description
		                                              "Cadillac", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Cadillac"])//purchase with dollar currency
		                                              );

		/// <summary>
		/// Costs 40000 dollars, 10000 more than Cadillac; the 50000 from SMALL_DOLLARS_PACK covers
		/// it with 10000 left.
		/// </summary>
		public static VirtualGood CAR_CADILLAC2_LTVG = new LifetimeVG(
		                                              "Cadillac2", // name
		                                              "Cadillac2", // description
		                                              "Cadillac2", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Cadillac2"])//purchase with dollar currency
		                                              );

		/// <summary>
		/// Costs 60000 dollars, exactly the first-run grant in LocalStore. With only that grant,
		/// CanBuyThisGood returns true because its check uses greater-or-equal.
		/// </summary>
		public static VirtualGood CAR_SIMPLE_TRUCK_LTVG = new LifetimeVG(
		                                           "SimpleTruck", // name
		                                           "SimpleTruck", // description
		                                           "SimpleTruck", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["SimpleTruck"])//purchase with dollar currency
		                                           );


		/// <summary>
		/// The lowest price in GoodPrices at 15000 dollars; the 60000 first-run grant covers it
		/// four times over.
		/// </summary>
		public static VirtualGood CAR_FORD_CAPRI_LTVG = new LifetimeVG(
		                                              "FordCapri", // name
		                                              "FordCapri", // description
		                                              "FordCapri", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["FordCapri"])//purchase with dollar currency
		                                              );

		/// <summary>
		/// Costs 25000 dollars, the same as RetroCar; buying both takes 50000, which is one
		/// SMALL_DOLLARS_PACK.
		/// </summary>
		public static VirtualGood CAR_VWVAN_LTVG = new LifetimeVG(
		                                                       "VWVan", // name
		                                                       "VWVan", // description
		                                                       "VWVan", // item id
		                                                       new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["VWVan"])//purchase with dollar currency
		                                                       );

		/// <summary>
		/// Costs 25000 dollars. Buying it out of the 60000 first-run grant leaves 35000, which is
		/// enough for Cadillac at 30000 but not for Cadillac2 at 40000.
		/// </summary>
		public static VirtualGood CAR_RETRO_CAR_LTVG = new LifetimeVG(
		                                                    "RetroCar", // name
		                                                    "RetroCar", // description
		                                                    "RetroCar", // item id
		                                                    new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["RetroCar"])//purchase with dollar currency
		                                                    );

		/// <summary>
		/// Costs 40000 dollars, the same price as Cadillac2, Challenger and WildLandrover.
		/// </summary>
		public static VirtualGood CAR_CHARGER_1970_LTVG = new LifetimeVG(
		                                                 "Charger1970", // name
		                                                 "Charger1970", // description
		                                                 "Charger1970", // item id
		                                                 new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Charger1970"])//purchase with dollar currency
		                                                 );

		/// <summary>
		/// The highest price at 125000 dollars. That is more than the 120000 from
		/// AVERAGE_DOLLARS_PACK alone, so a player starting at zero needs BIG_DOLLARS_PACK or more
		/// than one pack.
		/// </summary>
		public static VirtualGood CAR_BIG_TRUCK1_LTVG = new LifetimeVG(
		                                              "BigTruck1", // name
		                                              "BigTruck1", // description
		                                              "BigTruck1", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["BigTruck1"])//purchase with dollar currency
		                                              );

		/// <summary>
		/// Costs 30000 dollars, the same as Cadillac; CanBuyThisGood("Hermes") with a balance of
		/// 29999 returns false.
		/// </summary>
		public static VirtualGood CAR_HERMES_LTVG = new LifetimeVG(
		                                                       "Hermes", // name
		                                                       "Hermes", // description
		                                                       "Hermes", // item id
		                                                       new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Hermes"])//purchase with dollar currency
		                                                       );

		/// <summary>
		/// Costs 90000 dollars; the 300000 from BIG_DOLLARS_PACK would cover it three times with
		/// 30000 to spare.
		/// </summary>
		public static VirtualGood CAR_BTR90_LTVG = new LifetimeVG(
		                                                           "BTR90", // name
		                                                           "BTR90", // description
		                                                           "BTR90", // item id
		                                                          new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["BTR90"])//purchase with dollar currency
		                                                          );

		/// <summary>
		/// Costs 80000 dollars; a player holding only the 60000 first-run grant needs 20000 more,
		/// which SMALL_DOLLARS_PACK supplies.
		/// </summary>
		public static VirtualGood CAR_INFERNUS_LTVG = new LifetimeVG(
		                                              "Infernus", // name
		                                              "Infernus", // description
		                                              "Infernus", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Infernus"])//purchase with dollar currency
		                                              );

		/// <summary>
		/// Costs 100000 dollars, like PrisonBus and ChevyCamaro83. The key must match GoodPrices
		/// exactly, BigTruck2 and not BigTruck1.
		/// </summary>
		public static VirtualGood CAR_BIG_TRUCK2_LTVG = new LifetimeVG(
		                                                            "BigTruck2", // name
		                                                           "BigTruck2", // description
		                                                           "BigTruck2", // item id
		                                                           new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["BigTruck2"])//purchase with dollar currency
		                                                           );

		/// <summary>
		/// Costs 110000 dollars, which the 120000 from AVERAGE_DOLLARS_PACK covers with 10000 left.
		/// </summary>
		public static VirtualGood CAR_URAL_LTVG = new LifetimeVG(
		                                                              "Ural", // name
		                                                              "Ural", // description
		                                                              "Ural", // item id
		                                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Ural"])//purchase with dollar currency
		                                                              );

		/// <summary>
		/// Costs 45000 dollars; taken out of the 60000 first-run grant it leaves 15000, exactly
		/// FordCapri's price.
		/// </summary>
		public static VirtualGood CAR_NISSAN_ARMADA_LTVG = new LifetimeVG(
		                                             "NissanArmada", // name
		                                             "NissanArmada", // description
		                                             "NissanArmada", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["NissanArmada"])//purchase with dollar currency
		                                             );

		/// <summary>
		/// Costs 40000 dollars. CanBuyThisGood checks it against the live inventory balance, so the
		/// check holds even before LocalStore's UpdateBalances has run.
		/// </summary>
		public static VirtualGood CAR_CHALLENGER_LTVG = new LifetimeVG(
		                                                 "Challenger", // name
		                                                 "Challenger", // description
		                                                 "Challenger", // item id
		                                                 new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Challenger"])//purchase with dollar currency
		                                                 );

		/// <summary>
		/// Costs 100000 dollars; buying it out of a 300000 BIG_DOLLARS_PACK leaves 200000.
		/// </summary>
		public static VirtualGood CAR_PRISON_BUS_LTVG = new LifetimeVG(
		                                                 "PrisonBus", // name
		                                                 "PrisonBus", // description
		                                                 "PrisonBus", // item id
		                                                 new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["PrisonBus"])//purchase with dollar currency
		                                                 );

		/// <summary>
		/// Costs 100000 dollars; its item id ChevyCamaro83 is also a member name of CarID in
		/// Types.cs.
		/// </summary>
		public static VirtualGood CAR_CHEVY_CAMARO_83_LTVG = new LifetimeVG(
		                                              "ChevyCamaro83", // name
		                                              "ChevyCamaro83", // description
		                                              "ChevyCamaro83", // item id
		                                              new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["ChevyCamaro83"])//purchase with dollar currency
		                                              );

		/// <summary>
		/// Costs 60000 dollars, the same as SimpleTruck.
		/// </summary>
		public static VirtualGood CAR_NASCAR1_LTVG = new LifetimeVG(
		                                                    "Nascar1", // name
		                                                    "Nascar1", // description
		                                                    "Nascar1", // item id
		                                                    new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["Nascar1"])//purchase with dollar currency
		                                                    );

		/// <summary>
		/// The last car. GoodPrices has one entry per car good, nineteen in all. Adding a car takes
		/// a dictionary entry, a field here and a slot in GetGoods.
		/// </summary>
		public static VirtualGood CAR_WILD_LANDROVER_LTVG = new LifetimeVG(
		                                                     "WildLandrover", // name
		                                                     "WildLandrover", // description
		                                                     "WildLandrover", // item id
		                                                     new PurchaseWithVirtualItem(DOLLAR_CURRENCY_ITEM_ID, GoodPrices["WildLandrover"])//purchase with dollar currency
		                                                     );


		/// <summary>
		/// Returns a fixed asset version of 30; it is not computed from the arrays, so editing the
		/// catalog leaves it unchanged.
		/// </summary>
		public int GetVersion() {
			return 30;
		}
		
		/// <summary>
		/// The dollar is the only currency, and every pack and car price is stated in it.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{ DOLLAR_CURRENCY };
		}
		
		/// <summary>
		/// Returns NO_ADS_LTVG first, then the nineteen cars in GoodPrices order. A car field left
		/// out of this array is not returned, even if its price is in GoodPrices.
		/// </summary>
		public VirtualGood[] GetGoods() {
			return new VirtualGood[]{ NO_ADS_LTVG,
				CAR_CADILLAC_LTVG,
				CAR_CADILLAC2_LTVG,
				CAR_SIMPLE_TRUCK_LTVG,
				CAR_FORD_CAPRI_LTVG,
				CAR_VWVAN_LTVG,
				CAR_RETRO_CAR_LTVG,
				CAR_CHARGER_1970_LTVG,
				CAR_BIG_TRUCK1_LTVG,
				CAR_HERMES_LTVG,
				CAR_BTR90_LTVG,
				CAR_INFERNUS_LTVG,
				CAR_BIG_TRUCK2_LTVG,
				CAR_URAL_LTVG,
				CAR_NISSAN_ARMADA_LTVG,
				CAR_CHALLENGER_LTVG,
				CAR_PRISON_BUS_LTVG,
				CAR_CHEVY_CAMARO_83_LTVG,
                CAR_NASCAR1_LTVG,
				CAR_WILD_LANDROVER_LTVG };
		}

		/// <summary>
		/// Returns the packs in CurrencyPacksPrices index order, from small to huge.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{ SMALL_DOLLARS_PACK, AVERAGE_DOLLARS_PACK, BIG_DOLLARS_PACK, HUGE_DOLLARS_PACK };
		}
		
		/// <summary>
		/// The single category has an empty item list, so it groups no goods.
		/// </summary>
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[] { GENERAL_CATEGORY };
		}
	}
}
