/*
 * Names admin actions whose numeric values are stored in the database. No member sets a value, so
 * each takes its position from zero in declaration order: AddProducts is 0, AgeCatManagement is 3
 * and XmasReminderSettingsEdit is 85. A stored row holds the number, not the name, so inserting or
 * removing a member above others shifts every later value and makes existing rows read as
 * different actions.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// It is important that enums are NOT changed because they are written to the DB and changing them 
    /// will break any saved database records!
    /// If a record is no longer needed, just get rid of it but leave everything else intact
    /// </summary>
    public enum AdminAction
    {
        /// <summary>
        /// First member, value 0; it is also default(AdminAction), so an unset field reads as
        /// AddProducts.
        /// </summary>
        AddProducts,
        AdminDashboardEdit,
        AgeCategoryProductCountReport,
        AgeCatManagement,
        AgeCatOrderManagement,
        AgeCatPageSettingsEdit,
        AisleManagement,
        ArchiveCustomers,
        ArchivedProductsManagement,
        ArchiveProducts,
        AutomatedFraudManagement,
        AutoRelatedProductSettingsEdit,
        BasketPageSettingsEdit,
        BatchVoucherManagement,
        BestOfLandingPageEdit,
        CacheManagement,
        CheckoutCardOptionsEdit,
        CheckoutDiagnosticManagement,
        CheckoutGiftOptionsEdit,
        CheckoutSettingsEdit,
        ContentEditing,
        CourierSettings,
        CustomerMailouts,
        CustomerReports,
        CustomerRetentionReport,
        CustomersView,
        DailyOrderCountReport,
        DashboardStatsView,
        DeleteProducts,
        DisableProduct,
        DisablePurchasing,
        DiscountVoucherManagement,
        FeefoDataFeedManagement,
        FooterLinksManagement,
        FraudDataManagement,
        GiftCardSettingsEdit,
        GiftWrapManagement,
        GlobalRelatedProductsEdit,
        GlobalSettingsManagement,
        GoogleProductFeedManagement,
        GreetingCardManagement,
        HomepageContentEdit,
        HomePageProductsManagement,
        InlineUSPsEdit,
        LifetimeCustomersReport,
        LoginAsCustomer,
        LostPasswordFollowupEmailSettingsEdit,
        LowResImagesReport,
        NewExistingCustomerSalesReport,
        NotificationBannerSettingsEdit,
        OrderEdit,
        OrderEmailSettingsEdit,
        OrdersReport,
        OrdersView,
        OrderTransferStatsView,
        PopularProductsPageEdit,
        PrintingAppLogsView,
        ProductBasicsReport,
        ProductCostPrice,
        ProductEdit,
        ProductInventoryReport,
        ProductListSettingsEdit,
        ProductPageContentEdit,
        ProductPopularityReport,
        ProductSalesByCatReport,
        ProductSectorManagement,
        ProductStatsView,
        ProductsView,
        RelatedProductsManagement,
        ReminderEmailSettingsEdit,
        RemindersReport,
        ReviewsManagement,
        ShippingOptionsManagement,
        SnippetManagement,
        StartPageSettings,
        StockAndSalesReport,
        StockAuditReport,
        StockManualChange,
        StockSnapshotReport,
        SupplierManagement,
        TaskManagement,
        TotalSalesByCatReport,
        TypeCategoryManagement,
        UserManagement,
        VirtualTerminalPurchase,
        /// <summary>
        /// Last member, value 85. New actions go after it so that no earlier number moves; the
        /// trailing comma is legal C# and lets the next member be added without editing this line.
        /// </summary>
        XmasReminderSettingsEdit,
    }
}
