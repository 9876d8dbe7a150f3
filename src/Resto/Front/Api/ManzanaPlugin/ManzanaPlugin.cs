/*
 * Connects the POS front to an external loyalty service through calls on Manzana and Helper. The
 * constructor registers a payment processor, order-edit and plugin-menu buttons, and handlers for
 * order, screen, payment-screen, storno and session-closing notifications, pushing each
 * registration onto a stack that Dispose pops. Per-order state lives as ManzanaData records in the
 * shared static Storage. The order-edit button writes the card or phone, coupons, withdraw choice
 * and soft cheque there, and they are read when an order closes. On close, or when a one-minute
 * timer retries unprocessed records, a soft cheque is sent if the order has no loyalty payment,
 * followed by the fiscal cheque, under chequeLock. A storno resends the stored fiscal cheque as a
 * return, and session closing drops records already sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Cheques;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Extensions;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.OperationContexts;
using System.Threading;
using System.Windows.Threading;
using System.Windows;
using Resto.Front.Api.ManzanaPlugin.Properties;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;

namespace Resto.Front.Api.ManzanaPlugin
{
  /// <summary>
  /// The class implements IObserver twice, so the two OnNext overloads below receive screen changes
  /// and order changes; both are subscribed in the constructor by passing this.
  /// </summary>
  [PluginLicenseModuleId(21065318)]
  public class ManzanaPlugin : IFrontPlugin, IDisposable, IObserver<IScreen>, IObserver<EntityChangedEventArgs<IOrder>>
  {
    #region Поля
    /// <summary>
    /// Holds every registration made in the constructor; Dispose pops them, so they are released
    /// newest first and the payment system registered first is released last.
    /// </summary>
    private Stack<IDisposable> subscriptions;

    /// <summary>
    /// Public and static, so the timer callback and every notification handler share one list,
    /// built over the "data.json" name in the constructor; records are looked up and removed by
    /// order id.
    /// </summary>
    public static ListStorage<ManzanaData> Storage { get; set; }

    /// <summary>
    /// Static so that the static PaymentTypeLoyalty property can ask the front for the payment
    /// types bound to this processor.
    /// </summary>
    private static ManzapaPaymentProcessor paymentProcessor;
    #endregion

    #region Конструктор
    /// <summary>
    /// Storage and the UI dispatcher are created before the try, so failures there are not caught
    /// here. A failure inside the try is logged and the front is asked to shut the plugin down; the
    /// timer is started last, only after every registration succeeded.
    /// </summary>
    public ManzanaPlugin()
    {
      Storage = new ListStorage<ManzanaData>("data.json");

      // Must run before any UserWindow is shown, because those dialogs are marshalled through
      // Application.Current.Dispatcher, which this creates when the host has no WPF application.
      InitializeUiDispatcher();
      this.subscriptions = new Stack<IDisposable>();
      //The exceptions in methods of IObserver interface is intentionally not caught: a plugin cannot react somehow to these exceptions and they have to be handled by Front
      try
      {
        paymentProcessor = new ManzapaPaymentProcessor();
        subscriptions.Push(PluginContext.Operations.RegisterPaymentSystem(paymentProcessor, false));
        subscriptions.Push(PluginContext.Notifications.NavigatingToPaymentScreen.Subscribe(NavigatingToPaymentScreen));

        // Passing this routes order changes to OnNext(EntityChangedEventArgs<IOrder>), the path
        // that sends cheques when an order closes.
        subscriptions.Push(PluginContext.Notifications.OrderChanged.Subscribe(this));
        subscriptions.Push(PluginContext.Operations.AddButtonToOrderEditScreen("ПРОГРАММА ЛОЯЛЬНОСТИ", OrderEditManzanaButtonClick));
        // Button labels are built once here from Settings.Default.loyalty_name, so a later change
        // to that setting does not relabel the buttons.
        subscriptions.Push(PluginContext.Operations.AddButtonToPluginsMenu("Лояльность " + Settings.Default.loyalty_name + ": информация о госте", GuestInfoButtonClick));

        subscriptions.Push(PluginContext.Operations.AddButtonToPluginsMenu("Лояльность " + Settings.Default.loyalty_name + ": синхронизация меню", SyncMenu));
        // Uses the same recursive menu walk as the full sync, filtered to a single article number.
        subscriptions.Push(PluginContext.Operations.AddButtonToPluginsMenu("Лояльность " + Settings.Default.loyalty_name + ": Отправить блюдо", SyncOneDish));

        subscriptions.Push(PluginContext.Notifications.OrderStorned.Subscribe(OrderStorned));
        // Passing this routes screen changes to OnNext(IScreen), which shows the name of the bound
        // guest.
        subscriptions.Push(PluginContext.Notifications.ScreenChanged.Subscribe(this));
        subscriptions.Push(PluginContext.Notifications.CafeSessionClosing.Subscribe(CafeSessionClosing));//Сессия закрыта

        // The first tick comes after one minute and then every minute; System.Threading.Timer runs
        // callbacks on thread-pool threads, hence the lock around each send.
        timer = new Timer(RetryTimerCallback, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
      }
      catch (Exception ex)
      {
        PluginContext.Log.Error(ex.ToString());
        PluginContext.Shutdown(ex.Message);
      }
    }


    private Timer timer;

    // The timer's thread and the front's notifications send cheques one at a time.
    private static readonly object chequeLock = new object();

    /// <summary>
    /// Retries every record not yet marked processed by running CashChequePrinting for its order.
    /// The lock is taken per order, so a close notification can run between two retries. Records
    /// whose state is no longer New are visited, but nothing is sent for them.
    /// </summary>
    private void RetryTimerCallback(object state)
    {
      try
      {
        // Where is lazy, so the filter is evaluated once by Count() and again by the foreach.
        IEnumerable<ManzanaData> datas = Storage.GetAllData().Where(a => a.processed == false);
        PluginContext.Log.Info("###########################Not processed data count: " + datas.Count());

        foreach (ManzanaData data in datas)
        {
          lock (chequeLock)
            CashChequePrinting(data.orderId);
        }
      }
      catch (Exception ex)
      {
        // Exceptions stop this tick only; the next tick retries whatever is still unprocessed.
        PluginContext.Log.Error(ex.ToString());
      }
    }

    /// <summary>
    /// Returns the first active payment type registered by this plugin's processor, or null.
    /// </summary>
    public static IPaymentType PaymentTypeLoyalty
    {
      get
      {
        // The null check covers the front returning null rather than an empty list; with no active
        // type the property yields null.
        IReadOnlyList<IPaymentType> activePaymentTypes = PluginContext.Operations.GetActivePaymentTypes(paymentProcessor);
        if (activePaymentTypes == null)
          return null;
        return activePaymentTypes.FirstOrDefault();
      }
    }

    /// <summary>
    /// Prompts for an article number and sends only products whose Number equals it, together with
    /// their modifiers. A null from the keyboard disables the filter, and the whole menu is sent.
    /// </summary>
    private void SyncOneDish((IViewManager viewManager, IReceiptPrinter printer) ctx)
    {
      HierarchicalMenu hierarchicalMenu = PluginContext.Operations.GetHierarchicalMenu();

      string number = ctx.viewManager.ShowKeyboard("Введите артикул");

      Sync(hierarchicalMenu.ProductGroups, hierarchicalMenu.Products, new List<IProductGroup>(), number);
    }

    private void SyncMenu((IViewManager viewManager, IReceiptPrinter printer) ctx)
    {
      HierarchicalMenu hierarchicalMenu = PluginContext.Operations.GetHierarchicalMenu();

      Sync(hierarchicalMenu.ProductGroups, hierarchicalMenu.Products, new List<IProductGroup>());
    }

    /// <summary>
    /// Recursive walk. Products at this level are sent with parent_groups as their group path, then
    /// each child group is visited with that path extended by the group. For example, a dish in
    /// group B under top-level group A is sent with [A, B], and the root call starts with an empty
    /// list. Only Dish and Service products are sent; each is followed by its simple modifiers and
    /// every child of its group modifiers, all under the product's group path.
    /// </summary>
    private void Sync(IReadOnlyList<IProductGroup> productGroups, IReadOnlyList<IProduct> products, List<IProductGroup> parent_groups, string number = null)
    {

      foreach (IProduct product in products.Where(a => a.Type == ProductType.Dish || a.Type == ProductType.Service))
      {
        if (number != null && number != product.Number)
          continue;
        Manzana.GetOrCreateArticle(product, parent_groups);
        foreach (ISimpleModifier modifier in product.GetSimpleModifiers(null))
        {
          Manzana.GetOrCreateArticle(modifier, parent_groups);
        }
        foreach (IGroupModifier modifier in product.GetGroupModifiers(null))
        {
          foreach (IChildModifier childModifier in modifier.Items)
          {
            Manzana.GetOrCreateArticle(childModifier, parent_groups);
          }
        }
      }

      foreach (IProductGroup productGroup in productGroups) //groups 
      {
        // Concat followed by ToList builds a new list for each child group, so sibling groups
        // never appear in each other's paths.
        Sync(productGroup.TryGetChildGroups(), productGroup.TryGetChildProducts(), parent_groups.Concat(new List<IProductGroup>() { productGroup }).ToList(), number);
      }

    }

    /// <summary>
    /// Runs when an order is storned and resends the order's stored fiscal request as a return. On
    /// success the record is marked Canceled and saved, so a repeated storno returns early at the
    /// Canceled check; on failure the thrown exception propagates to the front.
    /// </summary>
    private void OrderStorned((IOrder order, Guid orderStornReasonId, IUser currentUser) ctx)
    {
      PluginContext.Log.Info("OrderStorned");

      ManzanaData data = Storage.GetData(ctx.order.Id);

      // An order with no record or no fiscal cheque sent has nothing to return.
      if (data == null || data.fiscal_cheque == null)
      {
        return;
      }

      if (data.state == OrderState.Canceled)
      {
        PluginContext.Log.Info("Already canceled");
        return;
      }

      // This is the same object as data.fiscal_cheque, so editing its Number and OperationType
      // edits the stored record, and the Save after success persists the return form.
      ChequeRequestBase chequeRequestProcessing = data.fiscal_cheque;

      // The number gets a "999" prefix and the type becomes Return on the stored fiscal request;
      // a refused return puts both back, so the next storno sends the same return.
      string saleNumber = chequeRequestProcessing.Number;
      OperationType_Type saleType = chequeRequestProcessing.OperationType;

      chequeRequestProcessing.Number = "999" + chequeRequestProcessing.Number;

      chequeRequestProcessing.OperationType = OperationType_Type.Return;

      ResponseBase response = Manzana.Payment(chequeRequestProcessing);
      // Only a non-null response with ReturnCode "0" counts as success here, which is stricter
      // than CashChequePrinting, where any non-null response counts.
      if (response == null || response.ReturnCode != "0")
      {
        chequeRequestProcessing.Number = saleNumber;
        chequeRequestProcessing.OperationType = saleType;
        throw new PaymentActionFailedException(response?.Message ?? "Ошибка"); //остановить аннуляцию
      }
      else
      {
        data.state = OrderState.Canceled;
        Storage.Save();
      }
    }

    #endregion

    /// <summary>
    /// Sends loyalty cheques for one order. If there is no record and send_all_payments is on, a
    /// bare New record is created, so orders without a guest are reported too. Only records in
    /// state New are sent. With no loyalty payment on the order, a Soft cheque is sent first to
    /// refresh soft_cheque. Then, unless withdraw is set, the fiscal request is built from
    /// soft_cheque and data.date, or the stored one is reused, and sent.
    /// </summary>
    private CashCheque CashChequePrinting(Guid orderId)
    {
      try
      {

        PluginContext.Log.Info("CashChequePrinting " + orderId);

        IOrder order = PluginContext.Operations.GetOrderById(orderId);

        PluginContext.Log.Info("Order state: " + order.Status.ToString());

        ManzanaData data = Storage.GetData(orderId);

        if (data == null && Settings.Default.send_all_payments)
        {
          PluginContext.Log.Info("Send all payments, creating new data");
          data = new ManzanaData() { orderId = orderId, withdraw = false, state = OrderState.New };
          Storage.AddData(data, true);
          Storage.Save();
        }

        if (data != null && data.state == OrderState.New)
        {
          PluginContext.Log.Info("Send data");
          // The loyalty payment is matched by the type id that PaymentTypeLoyalty reports for this
          // plugin's processor.
          IPaymentItem payment = PluginContext.Operations.GetOrderById(orderId).Payments.FirstOrDefault(a => a.Type.Id == PaymentTypeLoyalty?.Id);
          IAppliedDiscountItem discount = PluginContext.Operations.GetOrderById(orderId).AppliedDiscounts.FirstOrDefault(a => a.Discount.DiscountType.Id == Helper.Discount?.Id);
          // With no loyalty payment, the withdraw choice made in the order-edit dialog is
          // discarded and bonus is zeroed, which sends the order down the !withdraw path below.
          if (payment == null)
          {
            PluginContext.Log.Info("There is not payment type");
            data.withdraw = false;
            data.bonus = 0;
          }

          if (!data.withdraw)
          {
            ChequeRequestBase chequeRequestProcessing = null;

            // The soft cheque is refreshed only when there is no loyalty payment; otherwise the
            // soft_cheque stored by the order-edit dialog feeds the fiscal request.
            if (payment == null)
            {
              DateTime date;
              // The previous soft response is passed in, and data.date receives the date this
              // request was built with; the fiscal request below reuses that date.
              chequeRequestProcessing = Helper.GetChequeRequest(PluginContext.Operations.GetOrderById(orderId), data.card, data.phone, ChequeType_Type.Soft, out date, data.coupons, data?.soft_cheque);
              data.date = date;

              // Returning with processed false and state New leaves the record for the timer to
              // retry, and the finally block still saves it.
              if (chequeRequestProcessing == null)
              {
                data.processed = false;
                data.state = OrderState.New;
                return null;
              }

              data.soft_cheque = Manzana.Payment(chequeRequestProcessing) as ChequeResponseBase;
              if (data.soft_cheque == null)
              {
                data.processed = false;
                data.state = OrderState.New;
                return null;
              }
            }

            // A fiscal request stored by an earlier attempt is resent unchanged, so a retry
            // repeats the same cheque instead of building a new one from the current order.
            chequeRequestProcessing = data.fiscal_cheque ?? Helper.GetChequeRequest(PluginContext.Operations.GetOrderById(orderId), data, data.soft_cheque, data.date);
            if (chequeRequestProcessing == null)
            {
              // Unlike the failures above, this one sets state Paid, so later calls skip the
              // record at the New check even though processed stays false.
              data.processed = false;
              data.state = OrderState.Paid;//если скидки уже посланы
              return null;
            }

            ResponseBase response = Manzana.Payment(chequeRequestProcessing);
            // The request is stored before the response is checked, so a failed send is retried
            // with exactly this request on the next attempt.
            data.fiscal_cheque = chequeRequestProcessing;
            // Any non-null response marks the record processed and Paid; a null one leaves it New
            // for the timer.
            if (response != null)
            {
              PluginContext.Log.Info("###################Set processed true");
              data.processed = true;
              data.state = OrderState.Paid;
            }
            else
            {
              PluginContext.Log.Info("###################Set processed false");
              data.processed = false;
              data.state = OrderState.New;
            }
            Storage.Save();
          }
        }

      }
      catch (Exception ex)
      {
        PluginContext.Log.Error(ex.ToString());
      }
      finally
      {
        // Saving again in finally also persists records created or changed before an exception was
        // thrown.
        Storage.Save();
      }

      return null;
    }

    /// <summary>
    /// Выбор карты лояльности для заказа и применение начисления бонусов
    /// </summary>
    private void NavigatingToPaymentScreen((IOrder order, IPointOfSale pos, IOperationService operationService, IViewManager viewManager, INavigatingToPaymentScreenOperationContext context) ctx)
    {
      PluginContext.Log.Info("NavigatingToPaymentScreen");
      // Same call the order-edit button makes after each change, keyed by the order id.
      Helper.SetPaymentTypes(ctx.order.Id, ctx.operationService);
    }


    /// <summary>
    /// Plugin-menu action with no order. Choice 0 looks up a guest by scanned card or typed phone
    /// and opens UserWindow through its constructor that takes no order; choice 1 tests the
    /// connection. A result of -1 is treated as cancel.
    /// </summary>
    private void GuestInfoButtonClick((IViewManager viewManager, IReceiptPrinter printer) ctx)
    {
      PluginContext.Log.Info("GuestInfoButtonClick");
      int choice = ctx.viewManager.ShowChooserPopup("Программа лояльности " + Settings.Default.loyalty_name, new List<string>() { "Проверка баланса карты лояльности", "Проверка соединения с системой MANZANA LOYALTY" }, -1, ButtonWidth.Wide);
      PluginContext.Log.Info("Choise: " + choice);
      if (choice == -1)
        return;
      switch (choice)
      {
        case 0:
          (string card, string phone) = Helper.ScanCardOrPhone(ctx.viewManager, "ОТСКАНИРУЙТЕ КАРТУ ЛОЯЛЬНОСТИ ГОСТЯ {loyalty_name}\r\nили\r\nВВЕДИТЕ НОМЕР ТЕЛЕФОНА");
          if (string.IsNullOrEmpty(card) && string.IsNullOrEmpty(phone))
            return;
          ResponseBase response = Manzana.FindClient(card, phone);
          // A response of another type, or with a ReturnCode other than "0", is shown as an error
          // using its Message.
          var client_response = response as BalanceResponseBase;
          if (client_response == null || client_response.ReturnCode != "0")
          {
            string error = response?.Message ?? "Ошибка";

            ctx.viewManager.ShowErrorPopup(error);
          }
          else
          {
            // UserWindow is a WPF window, so it is created and shown modally on the dispatcher
            // thread; Invoke blocks this handler until the dialog closes.
            Application.Current.Dispatcher.Invoke(() =>
            {
              UserWindow userWindow = new UserWindow(client_response);
              userWindow.ShowDialog();
            });


          }
          break;
        case 1:
          bool success = Manzana.CheckConnection();
          if (success)
          {
            ctx.viewManager.ShowOkPopup("Программа лояльности " + Settings.Default.loyalty_name, "Успешно");
          }
          else
          {
            ctx.viewManager.ShowErrorPopup("Нет соединения");
          }
          break;
      }
    }

    /// <summary>
    /// The menu depends on whether a guest is bound. With no record, or a record holding neither
    /// card nor phone, it offers guest search, coupon scan and coupon clearing. Otherwise it offers
    /// the guest card, coupon scan, unbinding and coupon clearing. Paths that do not return early
    /// then call Helper.SetPaymentTypes and save Storage; exceptions are only logged.
    /// </summary>
    private void OrderEditManzanaButtonClick((IOrder order, IOperationService operationService, IViewManager viewManager) ctx)
    {
      try
      {

        ManzanaData data = Storage.GetData(ctx.order.Id);

        if (data == null || (data.card == null && data.phone == null))
        {
          List<string> buttons = new List<string> { "Поиск гостя программы лояльности " + Settings.Default.loyalty_name, "Сканировать купон на скидку", "Отменить все купоны" };
          int choice = ctx.viewManager.ShowChooserPopup("Программа лояльности " + Settings.Default.loyalty_name, buttons, -1, ButtonWidth.Wide);
          if (choice == -1)
            return;
          switch (choice)
          {
            case 0:
              (string card, string phone) = Helper.ScanCardOrPhone(ctx.viewManager, "ОТСКАНИРУЙТЕ КАРТУ ЛОЯЛЬНОСТИ ГОСТЯ {loyalty_name}\r\nили\r\nВВЕДИТЕ НОМЕР ТЕЛЕФОНА");
              if (string.IsNullOrEmpty(card) && string.IsNullOrEmpty(phone))
                return;
              ResponseBase response = Manzana.FindClient(card, phone);
              if (response == null)
                return;
              var client_response = response as BalanceResponseBase;
              if (client_response == null || client_response.ReturnCode != "0")
              {
                string error = response?.Message ?? "Ошибка";

                ctx.viewManager.ShowErrorPopup(error);
                return;
              }
              // For a phone lookup the card is taken from the response; once a card is known the
              // phone is dropped, so the stored record and later requests identify the guest by
              // card.
              if (card == null)
              {
                card = client_response?.Card?.Item;

                if (!string.IsNullOrEmpty(card))
                  phone = null;
              }

              // Stores the card on the order as external data, authorised with the operator PIN
              // from settings.
              ctx.operationService.AddOrderExternalData("ManzanaCard", card, true, PluginContext.Operations.GetOrderById(ctx.order.Id), ctx.operationService.AuthenticateByPin(Settings.Default.operator_pin));

              bool? withdraw = null;
              DateTime date;
              ChequeRequestBase chequeRequestProcessing = Helper.GetChequeRequest(PluginContext.Operations.GetOrderById(ctx.order.Id), card, phone, ChequeType_Type.Soft, out date, data?.coupons, data?.soft_cheque);
              // The first soft cheque goes out with PaidByBonus 0 to fetch the cashier message,
              // personal offer and coupon states; setting the Specified flag makes the zero part
              // of the request.
              chequeRequestProcessing.ChequeType = ChequeType_Type.Soft;
              chequeRequestProcessing.PaidByBonus = 0;
              chequeRequestProcessing.PaidByBonusSpecified = true;

              ResponseBase cheque_response = Manzana.Payment(chequeRequestProcessing);

              PluginContext.Log.Info("UpdatePersonal message");
              // The text is appended to the PersonalMessage of the lookup response, which is
              // passed to UserWindow and stored as data.balance.
              client_response.PersonalMessage += "\r\n" + (cheque_response as ChequeResponseBase)?.CashierMessage + "\r\n" + (cheque_response as ChequeResponseBase)?.PersonalOffer?.ToString();
              if ((cheque_response as ChequeResponseBase)?.Coupons != null)
              {
                client_response.PersonalMessage += "\r\n";

                foreach (Coupon_Type coupon in (cheque_response as ChequeResponseBase).Coupons)
                {
                  client_response.PersonalMessage += coupon.Number + " - " + coupon.ApplicabilityMessage + "\r\n" + coupon.Description + "\r\n";
                }

              }

              if (Settings.Default.use_personal_campaigns)
              {
                client_response.PersonalMessage += Manzana.GetPersonalCampaigns(client_response.ContactID);
              }

              PluginContext.Log.Info("PersonalMessage: " + client_response.PersonalMessage);

              Application.Current.Dispatcher.Invoke(() =>
              {
                UserWindow userWindow = new UserWindow(ctx.order.Id, client_response, ctx.viewManager);
                userWindow.ShowDialog();
                // Withdraw stays null if the window never sets it, and GetValueOrDefault below
                // turns that into false.
                withdraw = userWindow.Withdraw;
              });

              // Choosing to withdraw resends the soft cheque with PaidByBonus equal to the order's
              // ResultSum (for example 1500 for a 1500 order), and that second response becomes
              // the stored soft_cheque.
              if (withdraw == true)
              {
                chequeRequestProcessing.PaidByBonus = ctx.order.ResultSum;
                chequeRequestProcessing.PaidByBonusSpecified = true;
                cheque_response = Manzana.Payment(chequeRequestProcessing);

              }

              // A record left by a coupon-only scan has no card or phone and lands here, so it is
              // updated in place and keeps its coupons.
              if (data == null)
              {
                Storage.AddData(new ManzanaData() { withdraw = withdraw.GetValueOrDefault(), date = date, balance = client_response, orderId = ctx.order.Id, card = card, phone = phone, soft_cheque = (cheque_response as ChequeResponseBase) }, true);
              }
              else
              {
                data.date = date;
                data.card = card;
                data.phone = phone;
                data.balance = client_response;
                data.withdraw = withdraw.GetValueOrDefault();
                data.soft_cheque = (cheque_response as ChequeResponseBase);
              }


              break;
            case 1:

              string coupon_number = Helper.ScanQr(ctx.viewManager, "ОТСКАНИРУЙТЕ КУПОН НА СКИДКУ\r\nили\r\n");

              if (string.IsNullOrEmpty(coupon_number))
                return;

              // A duplicate coupon is rejected locally before any request is sent.
              if (data?.coupons?.Contains(coupon_number) == true)
              {
                ctx.viewManager.ShowErrorPopup("Такой купон уже был применен");
                return;
              }

              // No guest is bound in this branch, so the request carries no card, and its Coupons
              // are replaced by the scanned coupon alone.
              ChequeRequestBase coupon_request = Helper.GetChequeRequest(PluginContext.Operations.GetOrderById(ctx.order.Id), null, null, ChequeType_Type.Soft, out DateTime coupon_date, null, data?.soft_cheque);
              coupon_request.Card = null;
              coupon_request.Coupons = new List<Coupon_Type>() { new Coupon_Type() { Number = coupon_number } }.ToArray();

              ResponseBase coupon_response = Manzana.Payment(coupon_request);

              if (coupon_response == null || coupon_response.ReturnCode != "0")
              {
                string error = coupon_response?.Message ?? "Ошибка";

                ctx.viewManager.ShowErrorPopup(error);
                return;
              }
              // The last coupon in the response is taken as the result for the scanned one. Only
              // ApplicabilityCode "1" counts as applied; anything else shows its message and
              // stores nothing.
              Coupon_Type coupon_result = (coupon_response as ChequeResponseBase).Coupons.LastOrDefault();
              if (coupon_result?.ApplicabilityCode == "1")
              {
                PluginContext.Operations.AddNotificationMessage("Manzana: Купон " + coupon_number + " успешно применен", "Manzana");
              }
              else
              {
                ctx.viewManager.ShowErrorPopup(coupon_result?.ApplicabilityMessage ?? "Ошибка применения купона");
                return;
              }

              if (data == null)
              {
                Storage.AddData(new ManzanaData() { withdraw = false, date = coupon_date, balance = null, orderId = ctx.order.Id, card = null, soft_cheque = (coupon_response as ChequeResponseBase), coupons = new List<string>() { coupon_number } }, true);
              }
              else
              {
                data.date = coupon_date;
                if (data.coupons == null)
                  data.coupons = new List<string>();
                data.coupons.Add(coupon_number);
              }

              break;
            case 2:
              // Clearing with no record does nothing; with a record, only its coupon list is
              // emptied.
              if (data == null)
                break;
              data.coupons?.Clear();
              Storage.Save();
              break;
          }
        }
        else
        {
          // data.balance is read for the guest name, so this branch relies on a record saved by
          // the guest search, which sets balance.
          int choice = ctx.viewManager.ShowChooserPopup("Программа лояльности " + Settings.Default.loyalty_name + "\r\n" + data.balance.FullName, new List<string> { "Карточка гостя", "Сканировать купон на скидку", "Отвязать гостя от заказа", "Отменить все купоны" }, -1, ButtonWidth.Wide);
          // There is no -1 check here: a cancelled chooser matches no case and falls through to
          // SetPaymentTypes and Save.
          switch (choice)
          {
            case 0:
              // Rebuilds the soft cheque from the current order, coupons and previous soft
              // response; the response feeds the message only and is not stored as soft_cheque.
              bool? withdraw = null;
              ChequeRequestBase chequeRequestProcessing = Helper.GetChequeRequest(PluginContext.Operations.GetOrderById(ctx.order.Id), data.card, data.phone, ChequeType_Type.Soft, out DateTime date, data?.coupons, data?.soft_cheque);
              chequeRequestProcessing.ChequeType = ChequeType_Type.Soft;
              chequeRequestProcessing.PaidByBonus = 0;
              chequeRequestProcessing.PaidByBonusSpecified = true;

              ResponseBase response = Manzana.Payment(chequeRequestProcessing);

              data.date = date;
              // PersonalMessage is reset first, so repeated opens do not pile earlier offers onto
              // the stored balance.
              data.balance.PersonalMessage = "";

              PluginContext.Log.Info("UpdatePersonal message");
              data.balance.PersonalMessage += "\r\n" + (response as ChequeResponseBase)?.CashierMessage + "\r\n" + (response as ChequeResponseBase)?.PersonalOffer?.ToString();

              if ((response as ChequeResponseBase)?.Coupons != null)
              {
                data.balance.PersonalMessage += "\r\n";
                foreach (Coupon_Type coupon in (response as ChequeResponseBase).Coupons)
                {
                  data.balance.PersonalMessage += coupon.Number + " - " + coupon.ApplicabilityMessage + "\r\n" + coupon.Description + "\r\n";
                }
              }

              if (Settings.Default.use_personal_campaigns)
              {
                data.balance.PersonalMessage += Manzana.GetPersonalCampaigns(data.balance.ContactID);
              }

              PluginContext.Log.Info("PersonalMessage: " + data.balance.PersonalMessage);

              Application.Current.Dispatcher.Invoke(() =>
              {
                UserWindow userWindow = new UserWindow(ctx.order.Id, data.balance, ctx.viewManager);
                userWindow.ShowDialog();
                withdraw = userWindow.Withdraw;
              });

              // A null Withdraw keeps the earlier choice; unlike the first search, it is not
              // turned into false.
              if (withdraw != null)
              {
                PluginContext.Log.Info("Set withdraw: " + withdraw.Value);
                data.withdraw = withdraw.Value;
              }

              Storage.Save();
              break;
            case 1:

              string coupon_number = Helper.ScanQr(ctx.viewManager, "ОТСКАНИРУЙТЕ КУПОН НА СКИДКУ\r\nили\r\n");

              if (string.IsNullOrEmpty(coupon_number))
                return;

              if (data?.coupons?.Contains(coupon_number) == true)
              {
                ctx.viewManager.ShowErrorPopup("Такой купон уже был применен");
                return;
              }

              // The request is built with the guest's card, phone and stored coupons, then Coupons
              // is overwritten with only the new coupon.
              ChequeRequestBase coupon_request = Helper.GetChequeRequest(PluginContext.Operations.GetOrderById(ctx.order.Id), data?.card, data?.phone, ChequeType_Type.Soft, out DateTime coupon_date, data?.coupons, data?.soft_cheque);
              coupon_request.Coupons = new List<Coupon_Type>() { new Coupon_Type() { Number = coupon_number } }.ToArray();

              ResponseBase coupon_response = Manzana.Payment(coupon_request);

              if (coupon_response == null || coupon_response.ReturnCode != "0")
              {
                string error = coupon_response?.Message ?? "Ошибка";

                ctx.viewManager.ShowErrorPopup(error);
                return;
              }
              Coupon_Type coupon_result = (coupon_response as ChequeResponseBase).Coupons.LastOrDefault();
              if (coupon_result?.ApplicabilityCode == "1")
              {
                PluginContext.Operations.AddNotificationMessage("Manzana: Купон " + coupon_number + " успешно применен", "Manzana");
              }
              else
              {
                ctx.viewManager.ShowErrorPopup(coupon_result?.ApplicabilityMessage ?? "Ошибка применения купона");
                return;
              }

              if (data == null)
              {
                PluginContext.Log.Info("Add data");
                Storage.AddData(new ManzanaData() { withdraw = false, date = coupon_date, balance = null, orderId = ctx.order.Id, card = null, soft_cheque = (coupon_response as ChequeResponseBase), coupons = new List<string>() { coupon_number } }, true);
              }
              else
              {
                if (data.coupons == null)
                  data.coupons = new List<string>();
                data.date = coupon_date;
                data.coupons.Add(coupon_number);
              }


              break;
            case 2:


              // Unbinding removes the card from the order's external data and deletes the whole
              // record, coupons included.
              ctx.operationService.DeleteOrderExternalData("ManzanaCard", PluginContext.Operations.GetOrderById(ctx.order.Id), ctx.operationService.AuthenticateByPin(Settings.Default.operator_pin));

              Storage.RemoveData(ctx.order.Id);
              break;
            case 3:
              data.coupons?.Clear();
              Storage.Save();
              break;
          }
        }

        // Runs after every change that did not return early, matching what happens on navigating
        // to the payment screen.
        Helper.SetPaymentTypes(ctx.order.Id, ctx.operationService);




        Storage.Save();
      }
      catch (Exception ex)
      {
        PluginContext.Log.Error(ex.ToString());
      }
    }

    private void CafeSessionClosing((IReceiptPrinter, IViewManager) obj)
    {
      // Records already sent are dropped when the cafe session closes; unsent ones stay for the
      // timer to retry.
      foreach (ManzanaData data in Storage.GetAllData().Where(a => a.processed))
        Storage.RemoveData(data.orderId);
      Storage.Save();
    }

    /// <summary>
    /// Stops the timer before the final save, releases subscriptions newest first, and then shuts
    /// down the dispatcher.
    /// </summary>
    public void Dispose()
    {
      timer?.Dispose();
      Storage.Save();
      while (subscriptions.Count > 0)
        subscriptions.Pop().Dispose();
      ShutdownUiDispatcher();
    }

    /// <summary>
    /// When the host has no WPF Application, creates one on a dedicated STA thread and blocks until
    /// its Startup fires, so Application.Current and its Dispatcher are usable when the constructor
    /// continues. OnExplicitShutdown keeps it alive with no window open.
    /// </summary>
    private static void InitializeUiDispatcher()
    {
      if (Application.Current != null) //32-bit Front has one UI thread for the plugin host UI and the plugin
        return;
      using (var uiThreadStartedSignal = new ManualResetEvent(false))
      {
        var thread = new Thread(() =>
        {
          var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
          StartupEventHandler startupHandler = null;
          startupHandler = (s, e) =>
          {
            uiThreadStartedSignal.Set();
            // The handler removes itself after firing once.
            app.Startup -= startupHandler;
          };
          app.Startup += startupHandler;
          app.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // The using disposes the event only after WaitOne returns, by which time the UI thread has
        // already called Set.
        uiThreadStartedSignal.WaitOne();
      }
    }

    private static void ShutdownUiDispatcher()
    {
      // BeginInvokeShutdown queues the shutdown on the dispatcher and returns without waiting for
      // it.
      Application.Current.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
    }

    #region IObserver<IScreen>
    /// <summary>
    /// Only order edit and pay screens are handled, and both are cast to IScreenWithOrder to get
    /// the order. The guest name is shown for 30 seconds only when the record has a card, so
    /// phone-only and coupon-only records show nothing.
    /// </summary>
    public void OnNext(IScreen value)
    {
      if (value is IOrderEditScreen || value is IOrderPayScreen)
      {
        IOrder order = (value as IScreenWithOrder).Order;
        ManzanaData data = Storage.GetData(order.Id);
        if (data != null)
        {
          if (!string.IsNullOrEmpty(data.card))
          {
            PluginContext.Operations.AddNotificationMessage("Manzana: Гость " + data.balance.FullName, "Manzana", TimeSpan.FromSeconds(30));
          }
        }
      }
    }

    /// <summary>
    /// These methods satisfy both IObserver interfaces at once, so errors and completion from
    /// either stream land here and are ignored.
    /// </summary>
    public void OnError(Exception error)
    {
    }

    public void OnCompleted()
    {
    }
    #endregion

    #region IObserver<EntityChangedEventArgs<IOrder>>

    /// <summary>
    /// Every order change is delivered here, and only a Closed entity triggers a send. A repeated
    /// Closed notification sends again only while the record is still New.
    /// </summary>
    public void OnNext(EntityChangedEventArgs<IOrder> value)
    {
      if (value.Entity?.Status == OrderStatus.Closed)
      {
        lock (chequeLock)
          CashChequePrinting(value.Entity.Id);
      }
    }

    #endregion
  }


}
