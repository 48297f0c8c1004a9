/*
 * A validation error that also names the checkout step to redirect to, recording one key and its
 * message.
 */
namespace PelneTix.RalviLio.Core.Exceptions
{
   public class PaymentStepDataValidationException: DataValidationException
    {
        public string checkoutStepToRedirect;

        public PaymentStepDataValidationException(string stepToRedirect, string key, string value) : base(key, value)
        {
            this.checkoutStepToRedirect = stepToRedirect;
        }
    }
}
