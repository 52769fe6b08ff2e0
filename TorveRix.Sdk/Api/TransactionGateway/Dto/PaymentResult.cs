/*
 * Payment outcome made of a status, a message and a transaction code; code outside the SDK can set
 * TransactionCode only through the constructor.
 */
using System.Text;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    public class PaymentResult
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string TransactionCode { get; internal set; }
        
        public PaymentResult(string status, string message, string transactionCode)
        {
            Status = status;
            Message = message;
            TransactionCode = transactionCode;
        }

        /// <summary>
        /// Builds the text with the invariant culture and leaves out empty parts: code ABC, status
        /// ok and message done give " (ABC): ok / done", and with no code or message the result is
        /// just ": ok".
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();

            if (!string.IsNullOrEmpty(TransactionCode))
            {
                stringBuilder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " ({0})", TransactionCode);
            }
            
            stringBuilder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, ": {0}", Status);

            if (!string.IsNullOrEmpty(Message))
            {
                stringBuilder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " / {0}", Message);
            }

            return stringBuilder.ToString();
        }
    }
}
