// Rules the jobs rest on, without the loyalty service: cheque lines, the card fallback, the cashier's input, the stored records.
using System;
using System.Collections.Generic;
using System.Linq;
using FrontHost;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;
using Xunit;

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    public class RulesTests : IDisposable
    {
        private readonly PluginHost host = new PluginHost();

        public RulesTests()
        {
            // GetChequeRequest puts this card on a cheque that has neither card nor phone; the
            // setting is shared, so each test sets it again.
            Properties.Settings.Default["default_card"] = "0000000000000";
        }

        public void Dispose() => host.Dispose();

        [Fact]
        public void ChequeLinesAreNumberedAcrossProductsModifiersAndComponentsSkippingDeletedItems()
        {
            // The order number 7 reappears as the tail of the cheque number.
            var order = host.Front.AddOrder(7);
            order.AddProduct(new Product("1", "Суп", 100m), 2).AddModifier(new Product("2", "Хлеб", 10m)).AddModifier(new Product("3", "Сметана", 5m), 2);
            order.AddProduct(new Product("4", "Удалено", 50m)).Deleted = true;
            var pizza = order.AddCompound(1, new Product("5", "Пицца А", 300m), new Product("6", "Пицца Б", 320m)).AddCommonModifier(new Product("9", "Борт", 40m));
            pizza.PrimaryComponent.AddModifier(new Product("7", "Сыр", 30m));
            pizza.SecondaryComponent.AddModifier(new Product("8", "Грибы", 20m));

            var request = Helper.GetChequeRequest(order, "1000000000001", null, ChequeType_Type.Soft, out DateTime date, new List<string> { "C1" });

            // Lines are numbered 1 to 8 with no gap: the deleted product takes no line and no
            // number.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8" }, request.Item.Select(a => a.PositionNumber));
            // Order of lines: product, then its modifiers; compound primary (5) with its modifier
            // (7), secondary (6) with its modifier (8), then the common modifier (9) last.
            Assert.Equal(new[] { "1", "2", "3", "5", "7", "6", "8", "9" }, request.Item.Select(a => a.Article));
            // 10 is the sour cream's 5 times its own amount 2, not also times the soup's 2, which
            // would give 20.
            Assert.Equal(10m, request.Item[2].Summ);
            // The cheque number is the cheque time as yyyyMMddHHmmss with the order number
            // appended.
            Assert.Equal(date.ToString("yyyyMMddHHmmss") + "7", request.Number);
            Assert.Equal("C1", request.Coupons.Single().Number);
            Assert.Equal(ChequeType_Type.Soft, request.ChequeType);
        }

        [Fact]
        public void ChequeGoesToTheDefaultCardWithoutGuestAndToThePhoneWithoutCard()
        {
            var order = host.Front.AddOrder();

            var anonymous = Helper.GetChequeRequest(order, null, null, ChequeType_Type.Soft, out _);
            var byPhone = Helper.GetChequeRequest(order, null, "+79000000001", ChequeType_Type.Soft, out _);

            // With no guest the default card is used and no phone is sent; a phone alone gives a
            // phone and no card.
            Assert.Equal("0000000000000", anonymous.Card.Item);
            Assert.Null(anonymous.MobilePhone);
            Assert.Null(byPhone.Card);
            Assert.Equal("+79000000001", byPhone.MobilePhone.Number);
        }

        [Fact]
        public void CashierInputGivesCardOrPhone()
        {
            var vm = host.Front.ViewManager;
            // One queued result per call: the card dialog yields its third value "777", not the
            // track text; then a barcode, a phone, and null, which returns neither.
            vm.Enqueue(new CardInputDialogResult(";777=1?", null, "777", null), new BarcodeInputDialogResult("888"), new PhoneInputDialogResult("+79001112233"), null);

            Assert.Equal(("777", (string)null), Helper.ScanCardOrPhone(vm));
            Assert.Equal(("888", (string)null), Helper.ScanCardOrPhone(vm));
            Assert.Equal(((string)null, "+79001112233"), Helper.ScanCardOrPhone(vm));
            Assert.Equal(((string)null, (string)null), Helper.ScanCardOrPhone(vm));
        }

        [Fact]
        public void RecordsAreKeptInTheFileAndSentOnesClearedWhenTheCafeSessionCloses()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            ManzanaPlugin.Storage.AddData(new ManzanaData { orderId = first, card = "1", coupons = new List<string> { "C1" }, soft_cheque = new ChequeResponseBase { SummDiscounted = 90m, SummDiscountedSpecified = true } }, true);
            ManzanaPlugin.Storage.AddData(new ManzanaData { orderId = second, fiscal_cheque = new ChequeRequestBase { Number = "N1" } }, true);
            // The third record reuses the second's orderId; the reload keeps two records and
            // number N2, so a later record for the same order replaces the earlier one.
            ManzanaPlugin.Storage.AddData(new ManzanaData { orderId = second, card = "2", fiscal_cheque = new ChequeRequestBase { Number = "N2" }, processed = true }, true);
            ManzanaPlugin.Storage.Save();

            // A second storage on the same file proves Save wrote everything; state, coupons and
            // the soft cheque sum survive the round trip.
            var loaded = new ListStorage<ManzanaData>(host.StorageFile);
            Assert.Equal(2, loaded.GetAllData().Count);
            // A record stored without a state reads back as New.
            Assert.Equal(OrderState.New, loaded.GetData(first).state);
            Assert.Equal("C1", loaded.GetData(first).coupons.Single());
            Assert.Equal(90m, loaded.GetData(first).soft_cheque.SummDiscounted);
            Assert.Equal("N2", loaded.GetData(second).fiscal_cheque.Number);

            // RemoveData drops only the given order.
            ManzanaPlugin.Storage.RemoveData(first);
            Assert.Null(ManzanaPlugin.Storage.GetData(first));
            Assert.NotNull(ManzanaPlugin.Storage.GetData(second));

            // A record not yet sent stays for the retry timer.
            ManzanaPlugin.Storage.AddData(new ManzanaData { orderId = first, card = "1" }, true);
            // Closing the session removes the processed record for the second order and keeps the
            // unsent one for the first, so the file then holds only the first order.
            host.Front.RaiseCafeSessionClosing();
            Assert.Equal(first, new ListStorage<ManzanaData>(host.StorageFile).GetAllData().Single().orderId);
        }
    }
}
