/*
 * Gift message choice at checkout, with NoMessage as the 0 default.
 */
using System;

namespace PelneTix.RalviLio.Core.Enums
{
    [Serializable]
    public enum CheckoutMessageType
    {
        NoMessage,
        GiftTag,
        GreetingsCard
    }
}
