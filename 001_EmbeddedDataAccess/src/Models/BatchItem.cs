/*
 * Records one order within a batch: the order status requested for it, this entry's own status and
 * any error text. Display is computed on each read and not stored.
 */
using IDataAccess.Enums;
using IDataAccess.Models;
using LiteDB;
using PelneTix.RalviLio.Core.Enums;
using System;

namespace EmbeddedDataAccess.Models
{
    public class BatchItem : IBatchItem
    {
        public BatchItem() { }

        public int id { get; set; }
        public int OrderId { get; set; }
        public BatchItemStatus Status { get; set; }

        public string ErrorMessage { get; set; }

        public OrderStatus RequestedStatus { get; set; }

        public DateTime Created { get; set; }

        [BsonIgnore]
        public string Display {
            get
            {
                string errorMessage;
                // Error text takes precedence when present. Otherwise order 42 shows as "42
                // (Completed) ", trailing space included.
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    errorMessage = $" ({ErrorMessage})";
                }
                else
                {
                    errorMessage = " (Completed) ";
                }

                return OrderId.ToString() + errorMessage;
            }
        }
    }
}
