// Guest lookup, connection check and coupon check through Manzana's calls against the loyalty stand-in.
using System;
using System.Linq;
using FrontHost;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;
using Xunit;

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    [Collection("loyalty")]
    public class ProcessingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own front, storage
        /// file and processor.
        /// </summary>
        private readonly PluginHost host = new PluginHost();

        public ProcessingTests(LoyaltyServer server) { }

        public void Dispose() => host.Dispose();

        [Fact]
        public void GuestIsFoundByCardOrPhoneAndUnknownCardGetsServiceError()
        {
            var byCard = (BalanceResponseBase)Manzana.FindClient(LoyaltyServer.EmptyCard, null);
            var byPhone = (BalanceResponseBase)Manzana.FindClient(null, LoyaltyServer.EmptyPhone);
            // The unknown card is not cast: the test reads only ReturnCode and Message, which the
            // service fills for an error.
            var unknown = Manzana.FindClient("5555", null);

            Assert.Equal("0", byCard.ReturnCode);
            Assert.Equal("Петрова Анна Сергеевна", byCard.FullName);
            Assert.Equal(LoyaltyServer.EmptyContactId, byCard.ContactID);
            Assert.Equal(0m, byCard.CardActiveBalance);
            Assert.Equal(LoyaltyServer.EmptyCard, byPhone.Card.Item);
            // The phone lookup must resolve to the same contact and card as the card lookup.
            Assert.Equal(byCard.ContactID, byPhone.ContactID);
            Assert.NotEqual("0", unknown.ReturnCode);
            Assert.Equal("Карта не найдена", unknown.Message);
        }

        [Fact]
        public void ConnectionCheckFailsWhenNothingListens()
        {
            Assert.True(Manzana.CheckConnection());
            LoyaltyServer.WhileDown(() => Assert.False(Manzana.CheckConnection()));
        }

        /// <summary>
        /// Two soups at 200 make 400; the known coupon is applicable (code "1") and brings the sum
        /// down by 40 to 360, while an unknown one gets code "0" and leaves 400.
        /// </summary>
        [Theory]
        [InlineData(LoyaltyServer.Coupon10, "1", 360)]
        [InlineData("NO-SUCH", "0", 400)]
        public void ScannedCouponIsCheckedWithSoftCheque(string coupon, string code, decimal discounted)
        {
            var order = host.Front.AddOrder();
            order.AddProduct(new Product("100", "Суп", 200m), 2);
            // ScanQr reads the coupon from the third value of the queued card dialog result.
            host.Front.ViewManager.Enqueue(new CardInputDialogResult(null, null, coupon, null));

            string scanned = Helper.ScanQr(host.Front.ViewManager);
            var request = Helper.GetChequeRequest(order, null, null, ChequeType_Type.Soft, out DateTime date);
            // The card is dropped so the soft cheque carries only the coupon.
            request.Card = null;
            request.Coupons = new[] { new Coupon_Type { Number = scanned } };
            var response = (ChequeResponseBase)Manzana.Payment(request);

            Assert.Equal("0", response.ReturnCode);
            // Last() is the coupon added to the request, whatever else the response lists.
            Assert.Equal(code, response.Coupons.Last().ApplicabilityCode);
            Assert.Equal(discounted, response.SummDiscounted);
        }
    }
}
