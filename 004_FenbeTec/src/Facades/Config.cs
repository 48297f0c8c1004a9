using System;

namespace FenbeTec.Facades
{
    /// <summary>
    /// Config Facade
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Get value specifying whether aisle sheets should be printed.
        /// </summary>
        public static bool DoNotPrintAisleSheet =>
            PelneTix.RalviLio.Core.Facades.Config.Get("DoNotPrintAisleSheet", "false").ToLower() == "true";

        /// <summary>
        /// Get value specifying whether label sheets should be printed.
        /// </summary>
        public static bool DoNotPrintLabelSheet =>
            PelneTix.RalviLio.Core.Facades.Config.Get("DoNotPrintLabelSheet", "false").ToLower() == "true";

        /// <summary>
        /// Gets the instance name, used to provide multiple instances of the application on one workstation for different online stores
        /// </summary>
        public static string InstanceName =>
            PelneTix.RalviLio.Core.Facades.Config.Get("InstanceName", "RalviLio");
    }
}
