namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Settings shared by every API class, under those given to each.
    /// </summary>
    public static class GlobalConfiguration
    {
        /// <summary>
        /// The shared configuration.
        /// </summary>
        public static IReadableConfiguration Instance { get; set; } = new Configuration();
    }
}
