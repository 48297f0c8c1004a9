/*
 * Keys for application-level stored values, each usually carrying a Description attribute with its
 * text key. Code that reads the attribute through reflection gets that string, while ToString()
 * gives the member name; for most members the two match, so either form yields the same key.
 * Members take implicit values from 0, with BoysAgeCatsGrid as 0 and GlobalSettings as 29.
 */
using System.ComponentModel;

namespace PelneTix.RalviLio.Core.Enums
{
    public enum ApplicationVars
    {
        [Description("BoysAgeCatsGrid")]
        BoysAgeCatsGrid,

        [Description("GirlsAgeCatsGrid")]
        GirlsAgeCatsGrid,

        [Description("AllAgeCatsGrid")]
        AllAgeCatsGrid,

        [Description("ProductCatsGrid")]
        ProductCatsGrid,

        [Description("PopularProductCategories")]
        PopularProductCategories,

        [Description("PopularProductAgeCategories")]
        PopularProductAgeCategories,

        [Description("PopularPresents")]
        PopularPresents,

        [Description("AddOnGifts")]
        AddOnGifts,

        [Description("GiftCardRows")]
        GiftCardRows,

        [Description("HomePageProducts")]
        HomePageProducts,

        [Description("NewProductsSupplierDataList")]
        NewProductsSupplierDataList,

        [Description("LastRunCustomerCombinationData")]
        LastRunCustomerCombinationData,

        /// <summary>
        /// The Description differs from the member name: reading the attribute gives
        /// TempPopProductsForHomePage while ToString() gives PopProductsForHomePage, so code that
        /// uses both forms gets two different keys for this member.
        /// </summary>
        [Description("TempPopProductsForHomePage")]
        PopProductsForHomePage,

        [Description("FooterSection")]
        FooterSection,

        [Description("ProductBasicStubs")]
        ProductBasicStubs,

        [Description("PendingProductSales")]
        PendingProductSales,

        [Description("ProductSlugRoot")]
        ProductSlugRoot,

        [Description("NextShippingTimeHours")]
        NextShippingTimeHours,

        [Description("NextShippingTimeMinutes")]
        NextShippingTimeMinutes,

        [Description("FullListOfStatuses")]
        FullListOfStatuses,

        [Description("DomainMXRecords")]
        DomainMXRecords,

        [Description("AdyenTimeout")]
        AdyenTimeout,

        [Description("AdyenRecurringTimeout")]
        AdyenRecurringTimeout,

        [Description("AdyenSlowQueryTimings")]
        AdyenSlowQueryTimings,

        [Description("AdyenSlowQueryAlert")]
        AdyenSlowQueryAlert,

        [Description("AdyenTimeBetweenAlert")]
        AdyenTimeBetweenAlert,

        [Description("AdyenSlowQueryCount")]
        AdyenSlowQueryCount,

        [Description("AdyenIsNotifying")]
        AdyenIsNotifying,

        [Description("AdyenLastNotification")]
        AdyenLastNotification,

        /// <summary>
        /// No Description attribute here, so a lookup for the attribute finds none; only the member
        /// name GlobalSettings is available as its key.
        /// </summary>
        GlobalSettings
    }
}
