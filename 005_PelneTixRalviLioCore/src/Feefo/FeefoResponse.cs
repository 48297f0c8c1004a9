/*
 * Shapes a reviews API JSON response for Newtonsoft deserialisation. The response holds a list of
 * reviews plus paging metadata, and nested classes map each JSON object by its property name.
 * Unmatched JSON fields are ignored; missing ones leave defaults such as null, 0 or
 * DateTime.MinValue.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.Feefo
{
    public class FeefoResponse
    {
        [JsonProperty("reviews")]
        public List<Review> Reviews { get; set; }

        [JsonProperty("summary")]
        public SummaryInfo Summary { get; set; }

        /// <summary>
        /// One review entry: who wrote it, the service review body, when it last changed, and its
        /// URL.
        /// </summary>
        public class Review
        {
            [JsonProperty("customer")]
            public Customer Customer { get; set; }

            [JsonProperty("service")]
            public ServiceReview Service { get; set; }

            [JsonProperty("last_updated_date")]
            public DateTime LastUpdatedDate { get; set; }

            [JsonProperty("url")]
            public string Url { get; set; }
        }

        public class Customer
        {
            [JsonProperty("display_name")]
            public string DisplayName { get; set; }
        }

        /// <summary>
        /// Title, text, rating and creation time. Thread holds any follow-up comments and stays
        /// null when absent.
        /// </summary>
        public class ServiceReview
        {
            [JsonProperty("title")]
            public string Title { get; set; }

            [JsonProperty("review")]
            public string Review { get; set; }

            [JsonProperty("rating")]
            public StarRating Rating { get; set; }

            [JsonProperty("thread")]
            public ReviewComment[] Thread { get; set; }

            [JsonProperty("created_at")]
            public DateTime CreatedAt { get; set; }
        }

        /// <summary>
        /// The score comes with the minimum and maximum of its scale, so a caller can scale it;
        /// e.g. 4 with min 1 and max 5.
        /// </summary>
        public class StarRating
        {
            [JsonProperty("rating")]
            public int Rating { get; set; }

            [JsonProperty("min")]
            public int Min { get; set; }

            [JsonProperty("max")]
            public int Max { get; set; }
        }

        public class SummaryInfo
        {
            [JsonProperty("meta")]
            public SummaryMeta Meta { get; set; }
        }

        /// <summary>
        /// Paging data: the count, current page, page size and page total, as named in the JSON.
        /// </summary>
        public class SummaryMeta
        {
            [JsonProperty("count")]
            public int Count { get; set; }

            [JsonProperty("current_page")]
            public int CurrentPage { get; set; }

            [JsonProperty("page_size")]
            public int PageSize { get; set; }

            [JsonProperty("pages")]
            public int Pages { get; set; }
        }

        /// <summary>
        /// One entry in a review's thread, with its text and a type string.
        /// </summary>
        public class ReviewComment
        {
            [JsonProperty("comment")]
            public string Comment { get; set; }

            [JsonProperty("type")]
            public string Type { get; set; }
        }
    }
}
