// Stand-in iikoFront host: the order being paid, with its donations (tips).
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Host
{
    public class Order : IOrder
    {
        public Order(params decimal[] donations)
        {
            Donations = donations.Select(sum => (IDonationItem)new DonationItem { Sum = sum }).ToList();
        }

        public IReadOnlyList<IDonationItem> Donations { get; }

        private class DonationItem : IDonationItem
        {
            public decimal Sum { get; set; }
        }
    }
}
