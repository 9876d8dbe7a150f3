/*
 * Bonus payment processor for the POS host. Pay and PaySilently both end in SendFiscalCheque,
 * which finds the order's loyalty record in ManzanaPlugin.Storage and sends a fiscal cheque
 * through Manzana.Payment. Only on a return code of "0" does it record the cheque, mark the record
 * paid and save the whole storage file; any failure is raised as PaymentActionFailedException.
 * Emergency cancellation and returns only write a log line, and a return without an order is
 * always refused.
 */
using System;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;
using Resto.Front.Api.ManzanaPlugin.Properties;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Оплата бонусами программы лояльности: при оплате заказа отправляет фискальный чек со списанием бонусов.
    /// Возврат идёт через сторно заказа (ManzanaPlugin.OrderStorned), поэтому отмена и возврат платежа
    /// второй чек не отправляют.
    /// </summary>
    public class ManzapaPaymentProcessor : IPaymentProcessor
    {
        public string PaymentSystemKey => "ManzanaLoyalty";

        /// <summary>
        /// Settings is read on each access, so the name follows the current loyalty_name value.
        /// </summary>
        public string PaymentSystemName => "Бонусы " + Settings.Default.loyalty_name;

        /// <summary>
        /// Nothing is collected or shown before payment, so the record the cheque needs must
        /// already be in storage for this order.
        /// </summary>
        public void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        public void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        public bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            return true;
        }

        public void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            SendFiscalCheque(sum, order);
        }

        /// <summary>
        /// Silent payment is reported as unavailable; if the host still calls PaySilently, it sends
        /// the same cheque as Pay.
        /// </summary>
        public bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context)
        {
            return false;
        }

        public void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
            SendFiscalCheque(sum, order);
        }

        /// <summary>
        /// Фискальный чек со списанием бонусов; отказ сервиса отменяет платёж
        /// </summary>
        private static void SendFiscalCheque(decimal sum, IOrder order)
        {
            PluginContext.Log.Info("Pay " + sum + " order " + order.Id);
            ManzanaData data = ManzanaPlugin.Storage.GetData(order.Id);
            // Without a stored record, no service call is made and the payment fails.
            if (data == null)
                throw new PaymentActionFailedException("Гость программы лояльности не привязан к заказу");

            // The cheque reports the bonus actually paid with this payment item.
            data.bonus = sum;
            // Built from the soft cheque and date already saved on the record, together with the
            // bonus just set.
            ChequeRequestBase request = Helper.GetChequeRequest(order, data, data.soft_cheque, data.date);
            ResponseBase response = Manzana.Payment(request);
            // Only the string code "0" counts as success, and a null response fails as well, with
            // a generic message when the service gives none. The bonus set above stays on the
            // in-memory record even when this throws, but it is not saved here.
            if (response == null || response.ReturnCode != "0")
                throw new PaymentActionFailedException(response?.Message ?? "Ошибка");

            // The record changes only after the service has accepted the cheque; Save then writes
            // every record in storage, not just this one.
            data.fiscal_cheque = request;
            data.processed = true;
            data.state = OrderState.Paid;
            ManzanaPlugin.Storage.Save();
        }

        public void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            // Only logs; the stored record keeps its Paid state.
            PluginContext.Log.Info("EmergencyCancelPayment " + orderId);
        }

        public void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
            PluginContext.Log.Info("EmergencyCancelPaymentSilently " + orderId);
        }

        public void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            PluginContext.Log.Info("ReturnPayment " + orderId);
        }

        public void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager)
        {
            throw new PaymentActionFailedException("Возврат бонусов без заказа не поддерживается");
        }
    }
}
