/*
 * Contract for order operations: counting orders and listing them by last-updated time, fetching
 * locked orders by id or by a JSON tag filter with a limit, then updating status or address and
 * freeing orders one at a time or all together. GetLockedOrders returns only ids, which
 * GetLockedOrder can turn into full orders.
 */
using IApi.Exceptions;
using IApi.Models;
using PelneTix.RalviLio.Core.Enums;
using System;
using System.Collections.Generic;

namespace IApi
{
    public interface IOrderApiController
    {
        IOrdersCountsApi GetCounts(string tagCompoundJson);
        List<IOrderApi> GetOrders(DateTime LastUpdated);
        IOrderApi GetLockedOrder(int orderId, string status);
        List<int> GetLockedOrders(string tagCompoundJson, int limit);
        /// <summary>
        /// When the caller omits isContinuationOfPreviousRequest, it is false.
        /// </summary>
        void UpdateStatus(int orderId, OrderStatus status, bool isContinuationOfPreviousRequest = false);
        void UpdateAddress(int id, string[] AddressLines,string FirstName, string LastName, string City, string Postcode);
        void FreeOrder(int orderId, bool isContinuationOfPreviousRequest = false);
        void FreeOrders();
    }
}
