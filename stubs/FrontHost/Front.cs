// Stand-in for the POS front's operation service and edit sessions, in memory; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.UI;

namespace FrontHost
{
    public class Front : IOperationService
    {
        internal readonly object Sync = new object();

        public ConsoleLog Log { get; } = new ConsoleLog();

        public FrontNotifications Notifications { get; } = new FrontNotifications();

        public ViewManager ViewManager { get; } = new ViewManager();

        public ReceiptPrinter Printer { get; } = new ReceiptPrinter();

        public User Cashier { get; } = new User("Кассир");

        public PointOfSale PointOfSale { get; } = new PointOfSale();

        public List<Order> Orders { get; } = new List<Order>();

        public List<IDiscountType> DiscountTypes { get; } = new List<IDiscountType>();

        public List<PaymentType> PaymentTypes { get; } = new List<PaymentType>();

        // The menu's top level; groups hold their child groups and products.
        public List<IProductGroup> MenuGroups { get; } = new List<IProductGroup>();

        public List<IProduct> MenuProducts { get; } = new List<IProduct>();

        public List<(string Caption, Action<(IOrder order, IOperationService os, IViewManager vm)> Callback)> OrderEditButtons { get; } = new List<(string, Action<(IOrder, IOperationService, IViewManager)>)>();

        public List<(string Caption, Action<(IViewManager vm, IReceiptPrinter printer)> Callback)> PluginsMenuButtons { get; } = new List<(string, Action<(IViewManager, IReceiptPrinter)>)>();

        public List<(string Message, string Sender, TimeSpan? Timeout)> NotificationMessages { get; } = new List<(string, string, TimeSpan?)>();

        // Set when the plug-in calls PluginContext.Shutdown (the real front would exit).
        public string ShutdownReason { get; private set; }

        public bool ShutdownRequested { get; private set; }

        public void InitializePluginContext()
        {
            PluginContext.Initialize(Log, this, Notifications, reason =>
            {
                ShutdownRequested = true;
                ShutdownReason = reason;
                Log.Error("Shutdown requested: " + reason);
            });
        }

        public Order AddOrder(int? number = null)
        {
            lock (Sync)
            {
                var order = new Order { Number = number ?? Orders.Count + 1 };
                Orders.Add(order);
                return order;
            }
        }

        public DiscountType AddDiscountType(string name)
        {
            var type = new DiscountType(name);
            DiscountTypes.Add(type);
            return type;
        }

        public PaymentType AddPaymentType(string name)
        {
            var type = new PaymentType(name);
            PaymentTypes.Add(type);
            return type;
        }

        public ProductGroup AddMenuGroup(ProductGroup group)
        {
            MenuGroups.Add(group);
            return group;
        }

        public Product AddMenuProduct(Product product)
        {
            MenuProducts.Add(product);
            return product;
        }

        public void PressOrderEditButton(string caption, IOrder order)
        {
            FindButton(OrderEditButtons.Select(a => (a.Caption, a.Callback)), caption)((order, this, ViewManager));
        }

        public void PressPluginsMenuButton(string caption)
        {
            FindButton(PluginsMenuButtons.Select(a => (a.Caption, a.Callback)), caption)((ViewManager, Printer));
        }

        // Exceptions from subscribers come back to the caller (the real front would stop the operation).
        public void RaiseNavigatingToPaymentScreen(IOrder order)
        {
            Notifications.NavigatingToPaymentScreen.Raise((order, PointOfSale, this, ViewManager, new NavigatingToPaymentScreenContext()));
        }

        public void RaiseOrderChanged(IOrder order)
        {
            Notifications.OrderChanged.Raise(new EntityChangedEventArgs<IOrder>(order));
        }

        public void RaiseOrderStorned(IOrder order, Guid? newOrderId = null)
        {
            Notifications.OrderStorned.Raise((order, newOrderId ?? Guid.NewGuid(), Cashier));
        }

        public void RaiseScreenChanged(IScreen screen)
        {
            Notifications.ScreenChanged.Raise(screen);
        }

        public void RaiseCafeSessionClosing()
        {
            Notifications.CafeSessionClosing.Raise((Printer, ViewManager));
        }

        public void PrintBill(Order order)
        {
            SetStatus(order, OrderStatus.Bill);
        }

        public void CloseOrder(Order order)
        {
            SetStatus(order, OrderStatus.Closed);
        }

        public void SetStatus(Order order, OrderStatus status)
        {
            lock (Sync)
            {
                order.Status = status;
            }
            RaiseOrderChanged(order);
        }

        public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool canProcessPaymentReturnWithoutOrder = false)
        {
            if (paymentProcessor == null)
            {
                throw new ArgumentNullException(nameof(paymentProcessor));
            }
            var type = new PaymentType(paymentProcessor.PaymentSystemName, paymentProcessor) { CanProcessPaymentReturnWithoutOrder = canProcessPaymentReturnWithoutOrder };
            lock (Sync)
            {
                PaymentTypes.Add(type);
            }
            return new Disposable(() =>
            {
                lock (Sync)
                {
                    PaymentTypes.Remove(type);
                }
            });
        }

        public IReadOnlyList<IPaymentType> GetActivePaymentTypes(IPaymentProcessor processor)
        {
            lock (Sync)
            {
                return PaymentTypes.Where(a => processor != null && a.Processor == processor).ToList<IPaymentType>();
            }
        }

        /// <summary>
        /// The icon geometry is ignored in this stub, and the button keeps only its caption and
        /// callback, while the real front draws the icon on the order edit screen.
        /// </summary>
        public IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder order, IOperationService os, IViewManager vm)> callback, string iconGeometry = null)
        {
            var button = (caption, callback);
            OrderEditButtons.Add(button);
            return new Disposable(() => OrderEditButtons.Remove(button));
        }

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager vm, IReceiptPrinter printer)> callback)
        {
            var button = (caption, callback);
            PluginsMenuButtons.Add(button);
            return new Disposable(() => PluginsMenuButtons.Remove(button));
        }

        public void AddNotificationMessage(string message, string sender, TimeSpan? timeout = null)
        {
            lock (Sync)
            {
                NotificationMessages.Add((message, sender, timeout));
            }
            Log.Info("Notification from " + sender + ": " + message);
        }

        public HierarchicalMenu GetHierarchicalMenu()
        {
            return new HierarchicalMenu { ProductGroups = MenuGroups.ToList(), Products = MenuProducts.ToList() };
        }

        public IOrder GetOrderById(Guid id)
        {
            return FindOrder(id) ?? throw new InvalidOperationException("Order " + id + " not found.");
        }

        public Order FindOrder(Guid id)
        {
            lock (Sync)
            {
                return Orders.FirstOrDefault(a => a.Id == id);
            }
        }

        /// <summary>
        /// Any PIN, empty or unknown, gives credentials in this stub, while the real front accepts
        /// only the PIN of a known user.
        /// </summary>
        public ICredentials AuthenticateByPin(string pin)
        {
            return new Credentials(pin);
        }

        public IReadOnlyList<IDiscountType> GetDiscountTypes()
        {
            return DiscountTypes.ToList();
        }

        public void CancelBill(ICredentials credentials, IOrder order)
        {
            var target = ToOrder(order);
            if (credentials == null)
            {
                throw new ArgumentNullException(nameof(credentials));
            }
            if (target.Status != OrderStatus.Bill)
            {
                throw new InvalidOperationException("Order " + target.Number + " is " + target.Status + ", not Bill.");
            }
            SetStatus(target, OrderStatus.New);
        }

        public IEditSession CreateEditSession()
        {
            return new EditSession(this);
        }

        public ISubmittedEntities SubmitChanges(ICredentials credentials, IEditSession editSession)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException(nameof(credentials));
            }
            var session = editSession as EditSession;
            if (session == null || session.Front != this)
            {
                throw new ArgumentException("The session was not created by this front.", nameof(editSession));
            }
            List<Order> changed;
            lock (Sync)
            {
                changed = session.Apply();
            }
            foreach (var order in changed)
            {
                RaiseOrderChanged(order);
            }
            return new SubmittedEntities();
        }

        public IReadOnlyList<ISimpleModifier> GetSimpleModifiers(IProduct product, IPriceCategory priceCategory)
        {
            return (product as Product)?.SimpleModifiers.ToList() ?? new List<ISimpleModifier>();
        }

        public IReadOnlyList<IGroupModifier> GetGroupModifiers(IProduct product, IPriceCategory priceCategory)
        {
            return (product as Product)?.GroupModifiers.ToList() ?? new List<IGroupModifier>();
        }

        public IReadOnlyList<IProductGroup> TryGetChildGroups(IProductGroup productGroup)
        {
            return (productGroup as ProductGroup)?.ChildGroups.ToList();
        }

        public IReadOnlyList<IProduct> TryGetChildProducts(IProductGroup productGroup)
        {
            return (productGroup as ProductGroup)?.ChildProducts.ToList();
        }

        internal Order ToOrder(IOrderStub order)
        {
            var target = order is IOrder known ? FindOrder(known.Id) : null;
            return target ?? throw new ArgumentException("Unknown order.", nameof(order));
        }

        private static T FindButton<T>(IEnumerable<(string Caption, T Callback)> buttons, string caption)
        {
            var list = buttons.ToList();
            var found = list.Where(a => a.Caption == caption).ToList();
            if (found.Count == 0)
            {
                found = list.Where(a => a.Caption.IndexOf(caption, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }
            if (found.Count != 1)
            {
                throw new InvalidOperationException("No single button matches '" + caption + "'; buttons: " + string.Join(" | ", list.Select(a => a.Caption)));
            }
            return found[0].Callback;
        }
    }

    // Changes are checked when made and applied together, in order, on SubmitChanges.
    public class EditSession : IEditSession
    {
        private readonly List<(Order Order, bool IsDiscount, Action Apply)> changes = new List<(Order, bool, Action)>();

        public EditSession(Front front)
        {
            Front = front;
        }

        public Front Front { get; }

        public bool Submitted { get; private set; }

        public int ChangeCount => changes.Count;

        public INewPaymentItemStub AddPaymentItem(decimal paymentSum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            var item = new PaymentItem(paymentType ?? throw new ArgumentNullException(nameof(paymentType)), paymentSum) { AdditionalData = additionalData };
            Add(target, false, () => target.Payments.Add(item));
            return item;
        }

        public void ChangePaymentItemSum(decimal paymentSum, decimal? minPaymentSum, decimal? maxPaymentSum, IPaymentItemStub paymentItem, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            var item = paymentItem as PaymentItem ?? throw new ArgumentException("Unknown payment item.", nameof(paymentItem));
            Add(target, false, () =>
            {
                RequireOn(target.Payments, item, "payment item");
                item.Sum = paymentSum;
                item.MinSum = minPaymentSum;
                item.MaxSum = maxPaymentSum;
            });
        }

        public void DeletePaymentItem(IPaymentItem paymentItem, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            Add(target, false, () => target.Payments.Remove(RequireOn(target.Payments, paymentItem, "payment item")));
        }

        public void AddFlexibleSumDiscount(decimal sum, IDiscountType discountType, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            if (discountType == null)
            {
                throw new ArgumentNullException(nameof(discountType));
            }
            if (sum <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(sum), sum, "A discount sum must be positive.");
            }
            Add(target, true, () => target.AppliedDiscounts.Add(new AppliedDiscountItem(new DiscountItem(discountType), sum)));
        }

        public void DeleteDiscount(IDiscountItem discountItem, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            if (discountItem == null)
            {
                throw new ArgumentNullException(nameof(discountItem));
            }
            Add(target, true, () =>
            {
                var applied = target.AppliedDiscounts.FirstOrDefault(a => a.Discount == discountItem) ?? throw new InvalidOperationException("The discount is not on order " + target.Number + ".");
                target.AppliedDiscounts.Remove(applied);
            });
        }

        public void AddOrderExternalData(string key, string value, bool isPublic, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            if (string.IsNullOrEmpty(key) || key.Length > 256)
            {
                throw new ArgumentException("The key must have 1 to 256 characters.", nameof(key));
            }
            if (value != null && value.Length > 32000)
            {
                throw new ArgumentException("The value must have at most 32000 characters.", nameof(value));
            }
            Add(target, false, () =>
            {
                target.ExternalData[key] = value;
                if (isPublic)
                {
                    target.PublicExternalDataKeys.Add(key);
                }
                else
                {
                    target.PublicExternalDataKeys.Remove(key);
                }
            });
        }

        public void DeleteOrderExternalData(string key, IOrderStub order)
        {
            var target = Front.ToOrder(order);
            Add(target, false, () =>
            {
                target.ExternalData.Remove(key);
                target.PublicExternalDataKeys.Remove(key);
            });
        }

        // Closed and deleted orders take no changes; an order with a printed bill takes no discount changes.
        internal List<Order> Apply()
        {
            if (Submitted)
            {
                throw new InvalidOperationException("The edit session was already submitted.");
            }
            Submitted = true;
            foreach (var change in changes)
            {
                var status = change.Order.Status;
                if (status == OrderStatus.Closed || status == OrderStatus.Deleted || (change.IsDiscount && status == OrderStatus.Bill))
                {
                    throw new InvalidOperationException("Order " + change.Order.Number + " is " + status + " and cannot be changed so.");
                }
            }
            foreach (var change in changes)
            {
                change.Apply();
            }
            return changes.Select(a => a.Order).Distinct().ToList();
        }

        private void Add(Order order, bool isDiscount, Action apply)
        {
            if (Submitted)
            {
                throw new InvalidOperationException("The edit session was already submitted.");
            }
            changes.Add((order, isDiscount, apply));
        }

        private static T RequireOn<T>(List<T> list, T item, string what) where T : class
        {
            return list.Contains(item) ? item : throw new InvalidOperationException("The " + what + " is not on the order.");
        }
    }

    public sealed class Disposable : IDisposable
    {
        private Action dispose;

        public Disposable(Action dispose)
        {
            this.dispose = dispose;
        }

        public void Dispose()
        {
            System.Threading.Interlocked.Exchange(ref dispose, null)?.Invoke();
        }
    }
}
