// A guest's order from the payment screen to the storno, through the plug-in's handlers as the front raises them.
using System;
using System.Linq;
using System.Threading;
using FrontHost;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;
using Xunit;

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    [Collection("loyalty")]
    public class OrderFlowTests : IDisposable
    {
        /// <summary>
        /// Each test gets a new host, disposed after it, while the loyalty server and the cheques
        /// it stores last for the whole collection.
        /// </summary>
        private readonly PluginHost host = new PluginHost();

        // The service knows a fiscal cheque by its number (time to the second and order number): one number per order here.
        private static int lastNumber = 100;

        public OrderFlowTests(LoyaltyServer server) { }

        public void Dispose() => host.Dispose();

        /// <summary>
        /// Reads the card's active balance from the service. The phone argument is null, so the
        /// card alone identifies the client.
        /// </summary>
        private static decimal Balance(string card) => ((BalanceResponseBase)Manzana.FindClient(card, null)).CardActiveBalance;

        /// <summary>An order of 2 × 200 with the guest linked, as the order button leaves it.</summary>
        private (Order order, ManzanaData data) GuestOrder(string card, bool withdraw = false)
        {
            // The order sum is 400. The ManzanaData record links the card and its current balance
            // and is stored so the plug-in's handlers find it by order id. The caller keeps it to
            // check what those handlers change.
            var order = host.Front.AddOrder(++lastNumber);
            order.AddProduct(new Product("100", "Суп", 200m), 2);
            var data = new ManzanaData { orderId = order.Id, card = card, withdraw = withdraw, balance = (BalanceResponseBase)Manzana.FindClient(card, null) };
            ManzanaPlugin.Storage.AddData(data, true);
            return (order, data);
        }

        [Fact]
        public void PaymentScreenPutsTheServiceDiscountOnTheOrderOnce()
        {
            var (order, _) = GuestOrder(LoyaltyServer.GuestCard);
            var other = host.Front.AddOrder();
            other.AddProduct(new Product("100", "Суп", 200m), 2);

            // The event is raised twice for the guest's order and once for an order with no stored
            // record. The guest's order must get exactly one discount, 10% of 400 = 40, and no
            // payment, while the other order gets none.
            host.Front.RaiseNavigatingToPaymentScreen(order);
            host.Front.RaiseNavigatingToPaymentScreen(order);
            host.Front.RaiseNavigatingToPaymentScreen(other);

            var discount = order.AppliedDiscounts.Single();
            Assert.Equal(Properties.Settings.Default.discount_type, discount.Discount.DiscountType.Name);
            Assert.Equal(40m, discount.DiscountSum);
            Assert.Empty(order.Payments);
            Assert.Empty(other.AppliedDiscounts);
        }

        [Fact]
        public void BonusPaymentSpendsTheBonusOnceAndTheStornoGivesItBack()
        {
            // With withdraw set, the payment screen adds one payment of the plug-in's loyalty type
            // for 400 less the 40 discount, which is 360 and fits within the card's balance of
            // 500.
            var (order, data) = GuestOrder(LoyaltyServer.GuestCard, withdraw: true);
            decimal before = Balance(LoyaltyServer.GuestCard);

            host.Front.RaiseNavigatingToPaymentScreen(order);
            var payment = order.Payments.Single();
            Assert.Equal(ManzanaPlugin.PaymentTypeLoyalty.Id, payment.Type.Id);
            Assert.Equal(360m, data.bonus);
            // Paying through the plug-in's processor and then closing the order must spend 360 of
            // the balance once and record that amount as the fiscal cheque's bonus part.
            host.Processor.Pay(360m, order, payment, Guid.NewGuid(), host.Front.PointOfSale, host.Front.Cashier, host.Front, host.Front.Printer, host.Front.ViewManager, null);
            host.Front.CloseOrder(order);

            Assert.Equal(before - 360m, Balance(LoyaltyServer.GuestCard));
            Assert.Equal(OrderState.Paid, data.state);
            Assert.True(data.processed);
            Assert.Equal(360m, data.fiscal_cheque.PaidByBonus);

            // Two stornos must give the 360 back only once and leave the record Canceled.
            host.Front.RaiseOrderStorned(order);
            host.Front.RaiseOrderStorned(order);
            Assert.Equal(before, Balance(LoyaltyServer.GuestCard));
            Assert.Equal(OrderState.Canceled, data.state);
        }

        [Fact]
        public void RefusedBonusPaymentFailsThePayment()
        {
            // The empty card has no balance, so paying 50 must fail with the service's refusal and
            // leave the record New and unprocessed.
            var (order, data) = GuestOrder(LoyaltyServer.EmptyCard, withdraw: true);
            host.Front.RaiseNavigatingToPaymentScreen(order);

            var error = Assert.Throws<PaymentActionFailedException>(() => host.Processor.Pay(50m, order, null, Guid.NewGuid(), host.Front.PointOfSale, host.Front.Cashier, host.Front, host.Front.Printer, host.Front.ViewManager, null));
            Assert.Equal("Недостаточно бонусов", error.Message);
            Assert.Equal(OrderState.New, data.state);
            Assert.False(data.processed);
        }

        [Fact]
        public void ClosedOrderSendsItsChequeOnceAndTheRetryTimerSendsWhatFailed()
        {
            var (order, data) = GuestOrder(LoyaltyServer.GuestCard);
            var (late, lateData) = GuestOrder(LoyaltyServer.GuestCard);
            decimal before = Balance(LoyaltyServer.GuestCard);

            // Closing sends the fiscal cheque and charges 5% on 400 less the 10% discount, so 360
            // × 5% = 18. The OrderChanged that follows must not send it again, since the balance
            // rises by only 18.
            host.Front.CloseOrder(order);
            host.Front.RaiseOrderChanged(order);
            Assert.Equal(before + 18m, Balance(LoyaltyServer.GuestCard));
            Assert.Equal(OrderState.Paid, data.state);
            Assert.True(data.processed);
            Assert.Equal(ChequeType_Type.Fiscal, data.fiscal_cheque.ChequeType);

            // Closed while the service is down, the second order stays New and unprocessed. The
            // retry timer then sends it, bringing the total rise to 36.
            LoyaltyServer.WhileDown(() => host.Front.CloseOrder(late));
            Assert.Equal(OrderState.New, lateData.state);
            Assert.False(lateData.processed);

            host.RunRetryTimer();
            Assert.True(lateData.processed);
            Assert.Equal(before + 36m, Balance(LoyaltyServer.GuestCard));

            // The timer and the closing reach the same order at once: it is sent once.
            var (raced, _) = GuestOrder(LoyaltyServer.GuestCard);
            // The status is set to Closed without calling CloseOrder, so only the timer on its own
            // thread and the OrderChanged handler can send this order. The count of "Send data"
            // log lines must rise by exactly one.
            raced.Status = OrderStatus.Closed;
            int sent = host.Front.Log.Infos.Count(a => a == "Send data");
            var timer = new Thread(host.RunRetryTimer);
            timer.Start();
            host.Front.RaiseOrderChanged(raced);
            timer.Join();
            Assert.Equal(sent + 1, host.Front.Log.Infos.Count(a => a == "Send data"));

            // Without the bonus payment type, an order paid in cash is still sent.
            host.Front.PaymentTypes.RemoveAll(a => a.Processor != null);
            var (cash, cashData) = GuestOrder(LoyaltyServer.GuestCard);
            cash.Payments.Add(new PaymentItem(host.Front.AddPaymentType("Наличные"), 400m));
            host.Front.CloseOrder(cash);
            Assert.True(cashData.processed);
        }

        [Fact]
        public void RefusedReturnStopsTheStorno()
        {
            var (order, data) = GuestOrder(LoyaltyServer.GuestCard);
            // Builds a soft cheque through the service but a fiscal cheque only locally, then
            // marks the order Paid. The service therefore has no record of that fiscal cheque, and
            // the storno's return is refused.
            data.soft_cheque = (ChequeResponseBase)Manzana.Payment(Helper.GetChequeRequest(order, data.card, null, ChequeType_Type.Soft, out data.date));
            data.fiscal_cheque = Helper.GetChequeRequest(order, data, data.soft_cheque, data.date);
            data.state = OrderState.Paid;

            var error = Assert.Throws<PaymentActionFailedException>(() => host.Front.RaiseOrderStorned(order));
            Assert.Equal("Чек не найден", error.Message);
            // The refused storno must leave the state Paid.
            Assert.Equal(OrderState.Paid, data.state);
        }

        [Fact]
        public void StornoWithNothingSentGoesThroughAndARefusedStornoCanBeRepeated()
        {
            // An order with no stored record is storned without a record being created. A guest
            // order that was never closed stays New after its storno.
            var plain = host.Front.AddOrder(++lastNumber);
            host.Front.CloseOrder(plain);
            host.Front.RaiseOrderStorned(plain);
            Assert.Null(ManzanaPlugin.Storage.GetData(plain.Id));
            var (unsent, unsentData) = GuestOrder(LoyaltyServer.GuestCard);
            host.Front.RaiseOrderStorned(unsent);
            Assert.Equal(OrderState.New, unsentData.state);

            var (order, data) = GuestOrder(LoyaltyServer.GuestCard);
            decimal before = Balance(LoyaltyServer.GuestCard);
            host.Front.CloseOrder(order);
            string number = data.fiscal_cheque.Number;
            // A storno while the service is down must fail and leave the fiscal cheque's number
            // and its Sale operation unchanged, so a repeat can return that same cheque. The
            // repeat then restores the balance and cancels the record.
            LoyaltyServer.WhileDown(() => Assert.Throws<PaymentActionFailedException>(() => host.Front.RaiseOrderStorned(order)));
            Assert.Equal(number, data.fiscal_cheque.Number);
            Assert.Equal(OperationType_Type.Sale, data.fiscal_cheque.OperationType);

            host.Front.RaiseOrderStorned(order);
            Assert.Equal(before, Balance(LoyaltyServer.GuestCard));
            Assert.Equal(OrderState.Canceled, data.state);
        }

        [Fact]
        public void GuestNameIsShownWhenTheOrderScreenOpens()
        {
            var (order, _) = GuestOrder(LoyaltyServer.GuestCard);

            // Opening the pay screen of a guest order must show exactly one notification carrying
            // the guest's name from the service.
            host.Front.RaiseScreenChanged(new OrderPayScreen(order));

            Assert.Equal("Manzana: Гость Иванов Иван Иванович", host.Front.NotificationMessages.Single().Message);
        }
    }
}
