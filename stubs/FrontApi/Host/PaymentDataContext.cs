// Stand-in iikoFront host: the payment data context of one payment; keeps the rollback data the plug-in sets for a later return.
using Resto.Front.Api;

namespace Resto.Front.Host
{
    public class PaymentDataContext : IPaymentDataContext
    {
        private object rollbackData;

        public void SetRollbackData(object data)
        {
            rollbackData = data;
        }

        public object GetRollbackData()
        {
            return rollbackData;
        }
    }
}
