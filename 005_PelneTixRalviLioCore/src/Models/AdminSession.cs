/*
 * Plain property bag of state kept between admin requests: search terms and their locks, page
 * numbers, sort fields and directions, and date ranges.
 */
using System;

namespace PelneTix.RalviLio.Core.Models
{
	public class AdminSession
	{
		public string LastSearchTermForTagsAdminForm { get; set; }

		public int? CurrentPageOfTagsAdminForm { get; set; }

		public bool AdminNewOrAll { get; set; }

		/// <summary>
		/// Typed as object, so any value can be stored and callers must cast it back.
		/// </summary>
		public object AdminSalesByCat { get; set; }
		public object AdminSalesByCatAllNonAgeCats { get; set; }

		/// <summary>
		/// Nullable dates, so an unset range reads as null rather than DateTime.MinValue.
		/// </summary>
		public DateTime? AdminSalesByCatStartDate { get; set; }
		public DateTime? AdminSalesByCatEndDate { get; set; }

		public DateTime? AdminProductSalesByCatStartDate { get; set; }
		public DateTime? AdminProductSalesByCatEndDate { get; set; }
		public bool AdminProductSalesNeuterListSelected { get; set; }

		public string AdminBasicProductOrderField { get; set; }
		public string AdminBasicProductDirection { get; set; }
		public string AdminBasicProductSearchTerm { get; set; }
		public bool AdminBasicSearchTermLock { get; set; }

		public string AdminCustomerSearchTerm { get; set; }
		public bool AdminCustomerSearchTermLock { get; set; }

		// Admin Sector View Product
		public string AdminSectorProductOrderField { get; set; }
		public string AdminSectorProductDirection { get; set; }
		public string AdminSectorProductSearchTerm { get; set; }
	}
}
