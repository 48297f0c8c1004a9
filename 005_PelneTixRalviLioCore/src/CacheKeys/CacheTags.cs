/*
 * Builds the cache tag strings, dot-joined from nameof segments, so code that stores and code that
 * clears cached entries agree on the same text. Constants name whole groups, and methods add an
 * entity id. For example, Product.WithId(5) gives "Updated.Product.5" and
 * Product.RelatedProducts(5) gives "Updated.Product.5.RelatedProducts".
 */
namespace PelneTix.RalviLio.Core.CacheKeys
{
    public static class CacheTags
    {
        public static class Updated
        {
            public const string Feefo = nameof(Updated) + "." + nameof(Feefo);
            /// <summary>
            /// ContentItem(7) gives "Updated.ContentItem.7".
            /// </summary>
            public static string ContentItem(int id) => nameof(Updated) + "." + nameof(ContentItem) + "." + id;
            public static class Product
            {
                public const string AnyRelatedProducts = nameof(Updated) + "." + nameof(Product) + "." + nameof(AnyRelatedProducts);
                public const string Any = nameof(Updated) + "." + nameof(Product) + "." + nameof(Any);
                
                public static string WithId(int id) => nameof(Updated) + "." + nameof(Product) + "." + id;
                public static string RelatedProducts(int id) => nameof(Updated) + "." + nameof(Product) + "." + id + ".RelatedProducts";
                public static string Images(int id) => nameof(Updated) + "." + nameof(Product) + "." + id + ".Images";
                /// <summary>
                /// The extra nameof segment keeps these tags apart from WithId: InAgeCategory(3)
                /// gives "Updated.Product.InAgeCategory.3", while WithId(3) gives
                /// "Updated.Product.3".
                /// </summary>
                public static string InAgeCategory(int id) => nameof(Updated) + "." + nameof(Product) + "." + nameof(InAgeCategory) + "." + id;
                public static string InTag(int id) => nameof(Updated) + "." + nameof(Product) + "." + nameof(InTag) + "." + id;
                public static class Popular
                {
                    /// <summary>
                    /// nameof returns only the simple name, so this is
                    /// "Updated.Product.Popular.Any", with no namespace or outer class names.
                    /// </summary>
                    public const string Any = nameof(Updated) + "." + nameof(Product) + "." + nameof(Popular) + "." + nameof(Any);
                    public const string InHomePage = nameof(Updated) + "." + nameof(Product) + "." + nameof(Popular) + "." + nameof(InHomePage);
                }
            }
            public static class AgeCategory
            {
                public const string Any = nameof(Updated) + "." + nameof(AgeCategory) + "." + nameof(Any);
                public const string InGrid = nameof(Updated) + "." + nameof(AgeCategory) + "." + nameof(InGrid);
                public const string NewProducts = nameof(Updated) + "." + nameof(AgeCategory) + "." + nameof(NewProducts);
                /// <summary>
                /// WithId(2) gives "Updated.AgeCategory.2". Nothing separates it from the constants
                /// here except the id, so a numeric id can't clash with "Any", "InGrid" or
                /// "NewProducts".
                /// </summary>
                public static string WithId(int id) => nameof(Updated) + "." + nameof(AgeCategory) + "." + id;
            }
            public static class Tag
            {
                public const string Any = nameof(Updated) + "." + nameof(Tag) + "." + nameof(Any);
                public static string WithId(int id) => nameof(Updated) + "." + nameof(Tag) + "." + id;
            }
            public static class FooterSection
            {
                public const string Any = nameof(Updated) + "." + nameof(FooterSection) + "." + nameof(Any);
            }
            public static class Pages
            {
               
                /// <summary>
                /// The value leaves out the class name: it is "Updated.Any", not
                /// "Updated.Pages.Any". Any code that matches on the text must use that exact
                /// string.
                /// </summary>
                public const string Any = nameof(Updated) + ".Any";
                public const string Home = nameof(Updated) + "." + nameof(Home);
              
                /// <summary>
                /// The value is "Updated.PopularProducts", which is a different string from
                /// Product.Popular.Any and Product.Popular.InHomePage.
                /// </summary>
                public const string PopularProducts = nameof(Updated) + "." + nameof(PopularProducts);
            }

           
        }

        /// <summary>
        /// Admin tags sit outside the Updated prefix. DailyOrderBacklog is
        /// "Admin.DailyOrderBacklog".
        /// </summary>
        public static class Admin
        {
            // Admin
            public const string DailyOrderBacklog = nameof(Admin) + "." + nameof(DailyOrderBacklog);
        }
    }
}
