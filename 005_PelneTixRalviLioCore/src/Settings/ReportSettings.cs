/*
 * Stores whether the product sales report email is enabled and who receives it, and provides a
 * fixed list of customer IDs to exclude.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelneTix.RalviLio.Core.Settings
{
    public class ReportSettings : BaseSettings
    {
        public bool ProductSalesReportEmailEnabled
        {
            get => Boolean(nameof(ProductSalesReportEmailEnabled)) ?? false;
            set => Set(nameof(ProductSalesReportEmailEnabled), value);
        }

        public string[] ProductSalesReportEmailRecipients
        {
            get => Array(nameof(ProductSalesReportEmailRecipients));
            // Before saving, each recipient is trimmed and lower-cased and blank entries are
            // dropped, so " Sales " becomes "sales" and "" disappears.
            set => Set(
                nameof(ProductSalesReportEmailRecipients),
                value.Select(s => s.Trim().ToLower()).Where(s => !string.IsNullOrEmpty(s)).ToArray()
            );
        }

        /// <summary>
        /// Fixed in code and never read from the settings store. Each access builds a new list, so
        /// changes made to the returned list are not kept.
        /// </summary>
        public List<int> ExcludedCustomerIDs => new List<int>
        {
            // IDs of the account of the business to report on.
            132827,
            785202,
            666100,
            // IDs of the accounts of our developers and testers.
            669684,
            61376, 61936, 62036, 62151, 62288, 63875, 68528, 980039, 110709, 681960, 822579, 822881, 908478, 1016268,
            376988, 933220, 104572, 107230, 1007860, 83885, 1034596, 279417, 281141, 835205
        };
    }
}
