// Stand-in for the host's plug-in API (Resto.Front.Api.V7): the plug-in context, services and extensions; see README.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public sealed class PluginContext
    {
        private static Action<string> shutdown;

        public static ILog Log { get; private set; }

        public static IOperationService Operations { get; private set; }

        public static INotificationService Notifications { get; private set; }

        // Terminates the host; a host that passed its own handler to Initialize decides instead.
        public static void Shutdown(string reason = null)
        {
            if (shutdown != null)
            {
                shutdown(reason);
                return;
            }
            Log?.Error("Shutdown: " + reason);
            Environment.Exit(1);
        }

        // Stand-in only: the way the host hands its services to the plug-in.
        public static void Initialize(ILog log, IOperationService operations, INotificationService notifications, Action<string> onShutdown = null)
        {
            Log = log;
            Operations = operations;
            Notifications = notifications;
            shutdown = onShutdown;
        }

        internal static IOperationService RequireOperations()
        {
            return Operations ?? throw new InvalidOperationException("PluginContext is not initialized.");
        }
    }

    public interface ILog
    {
        void Info(string message);

        void Error(string message);
    }

    public interface INotification<out T>
    {
        IDisposable Subscribe(Action<T> handler);
    }

    public interface INotificationService
    {
        INotification<(IOrder order, IPointOfSale pos, IOperationService os, IViewManager vm, INavigatingToPaymentScreenOperationContext context)> NavigatingToPaymentScreen { get; }

        IObservable<EntityChangedEventArgs<IOrder>> OrderChanged { get; }

        INotification<(IOrder order, Guid newOrderId, IUser user)> OrderStorned { get; }

        IObservable<IScreen> ScreenChanged { get; }

        INotification<(IReceiptPrinter printer, IViewManager vm)> CafeSessionClosing { get; }
    }

    public interface IOperationService
    {
        IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool canProcessPaymentReturnWithoutOrder = false);

        IReadOnlyList<IPaymentType> GetActivePaymentTypes(IPaymentProcessor processor);

        IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder order, IOperationService os, IViewManager vm)> callback, string iconGeometry = null);

        IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager vm, IReceiptPrinter printer)> callback);

        void AddNotificationMessage(string message, string sender, TimeSpan? timeout = null);

        HierarchicalMenu GetHierarchicalMenu();

        IOrder GetOrderById(Guid id);

        ICredentials AuthenticateByPin(string pin);

        IReadOnlyList<IDiscountType> GetDiscountTypes();

        void CancelBill(ICredentials credentials, IOrder order);

        IEditSession CreateEditSession();

        ISubmittedEntities SubmitChanges(ICredentials credentials, IEditSession editSession);

        // Stand-in only: how the extension methods below reach the host's menu.
        IReadOnlyList<ISimpleModifier> GetSimpleModifiers(IProduct product, IPriceCategory priceCategory);

        IReadOnlyList<IGroupModifier> GetGroupModifiers(IProduct product, IPriceCategory priceCategory);

        IReadOnlyList<IProductGroup> TryGetChildGroups(IProductGroup productGroup);

        IReadOnlyList<IProduct> TryGetChildProducts(IProductGroup productGroup);
    }

    public static class OperationArgumentExtensions
    {
        public static IReadOnlyList<ISimpleModifier> GetSimpleModifiers(this IProduct product, IPriceCategory priceCategory)
        {
            return PluginContext.RequireOperations().GetSimpleModifiers(product, priceCategory);
        }

        public static IReadOnlyList<IGroupModifier> GetGroupModifiers(this IProduct product, IPriceCategory priceCategory)
        {
            return PluginContext.RequireOperations().GetGroupModifiers(product, priceCategory);
        }
    }

    public interface IReceiptPrinter
    {
    }

    public interface IPaymentDataContext
    {
    }

    public interface IPaymentProcessor
    {
        string PaymentSystemKey { get; }

        string PaymentSystemName { get; }

        void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);

        void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);

        bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);

        void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);

        bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context);

        void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);

        void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);

        void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);

        void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);

        void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager);
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Exceptions
{
    [Serializable]
    public class FrontApiException : Exception
    {
        public FrontApiException()
        {
        }

        public FrontApiException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public sealed class PaymentActionFailedException : FrontApiException
    {
        public PaymentActionFailedException()
        {
        }

        public PaymentActionFailedException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public sealed class PaymentActionCancelledException : FrontApiException
    {
    }
}

namespace Resto.Front.Api.Extensions
{
    public static class OperationServiceExtensions
    {
        public static void AddFlexibleSumDiscount(this IOperationService operationService, decimal sum, IDiscountType discount, IOrder order, ICredentials credentials)
        {
            var session = operationService.CreateEditSession();
            session.AddFlexibleSumDiscount(sum, discount, order);
            operationService.SubmitChanges(credentials, session);
        }

        public static void DeleteDiscount(this IOperationService operationService, IDiscountItem discountItem, IOrder order, ICredentials credentials)
        {
            var session = operationService.CreateEditSession();
            session.DeleteDiscount(discountItem, order);
            operationService.SubmitChanges(credentials, session);
        }

        public static void AddOrderExternalData(this IOperationService operationService, string key, string value, bool isPublic, IOrder order, ICredentials credentials)
        {
            var session = operationService.CreateEditSession();
            session.AddOrderExternalData(key, value, isPublic, order);
            operationService.SubmitChanges(credentials, session);
        }

        public static void DeleteOrderExternalData(this IOperationService operationService, string key, IOrder order, ICredentials credentials)
        {
            var session = operationService.CreateEditSession();
            session.DeleteOrderExternalData(key, order);
            operationService.SubmitChanges(credentials, session);
        }
    }
}

namespace Resto.Front.Api.OperationContexts
{
    public interface INavigatingToPaymentScreenOperationContext
    {
    }
}
