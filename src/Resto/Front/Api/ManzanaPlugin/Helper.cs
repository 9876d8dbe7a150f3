/*
 * Collects a guest's loyalty card, barcode or phone through POS dialogs, turns the order into
 * cheque requests, and applies the loyalty service's answer back to the order as a discount and a
 * loyalty payment item. SetPaymentTypes drives the main path: it clears the plugin discount, reads
 * the per-order data from ManzanaPlugin.Storage, builds a soft cheque with GetChequeRequest (which
 * takes its lines from GetLines) and sends it through Manzana.Payment. It then stores the response
 * in that data and calls SetDiscount and SetType. The configured discount type is looked up by
 * name through the Discount property on every use, and every order edit authenticates with the
 * same service PIN.
 */
using Newtonsoft.Json;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.Extensions;
using Resto.Front.Api.ManzanaPlugin;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;
using Resto.Front.Api.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Resto.Front.Api.ManzanaPlugin
{
    public static class Helper
    {


        /// <summary>
        /// Displays a dialog box for scanning the guest's loyalty card or entering a phone number.
        /// </summary>
        /// <param name="vm">Interface display manager data</param>
        /// <param name="text">Dialog box title</param>
        /// <returns></returns>
        public static (string card_track, string phone_number) ScanCardOrPhone(IViewManager vm, string text= "ОТСКАНИРУЙТЕ КАРТУ ЛОЯЛЬНОСТИ ГОСТЯ {loyalty_name}\r\nили\r\nВВЕДИТЕ НОМЕР ТЕЛЕФОНА")
        {
            // With the use_phone setting off, the text is replaced by a card-only prompt, and this
            // replaces caller-supplied text as well.
            if (!Properties.Settings.Default.use_phone)
            {
                text = "ОТСКАНИРУЙТЕ КАРТУ ЛОЯЛЬНОСТИ ГОСТЯ {loyalty_name}";
            }
            // The {loyalty_name} placeholder becomes the configured loyalty name; a null text
            // stays null because of the ?. operator.
            text = text?.Replace("{loyalty_name}", Properties.Settings.Default.loyalty_name);

            PluginContext.Log.Info($"ScanCardOrPhone");
            // The card slider and barcode tabs are always enabled; the phone tab is shown only
            // when use_phone is set.
            var result = vm.ShowExtendedInputDialog(text, "",new ExtendedInputDialogSettings() { EnablePhone=Properties.Settings.Default.use_phone, EnableCardSlider=true, EnableBarcode=true,TabTitlePhone="Телефон", TabTitleBarcode="Карта гостя"});
            // A null result gives (null, null), the same answer as an unrecognised result type at
            // the end, so callers must treat both slots being null as "nothing entered".
            if (result == null)
            {
                
                return (null,null);
            }
            // The whole dialog result is serialised into the log before it is inspected.
            PluginContext.Log.Info(JsonConvert.SerializeObject(result));
            // A swiped card and a scanned barcode both fill the first slot, so callers cannot tell
            // them apart; only a phone entry fills the second slot. A recognised result leaves
            // exactly one slot non-null.
            if (result is CardInputDialogResult card_result)
            {
                PluginContext.Log.Info("Qr: " + card_result.Track2);
                return (card_result.Track2, null);
            }
            else if (result is BarcodeInputDialogResult barcode_result)
            {
                PluginContext.Log.Info("Qr: " + barcode_result.Barcode);
                return (barcode_result.Barcode, null);
            }
            else if (result is PhoneInputDialogResult phone_result)
            {
                // The phone number is logged under the same "Qr:" prefix as card and barcode
                // values.
                PluginContext.Log.Info("Qr: " + phone_result.PhoneNumber);
                return (null, phone_result.PhoneNumber);
            }
            // Any other result type falls through to an empty pair.
            return (null,null);
        }


        /// <summary>
        /// Displays a dialog for entering an QR code.
        /// </summary>
        /// <param name="vm">Interface display manager data</param>
        /// <param name="text">Dialog box title</param>
        /// <returns></returns>
        public static string ScanQr(IViewManager vm, string text= "ОТСКАНИРУЙТЕ КАРТУ ЛОЯЛЬНОСТИ ГОСТЯ {loyalty_name}\r\nили\r\n")
        {
            // The {loyalty_name} placeholder is substituted here as in ScanCardOrPhone, but no
            // use_phone check applies to this dialog.
            text = text?.Replace("{loyalty_name}", Properties.Settings.Default.loyalty_name);

            PluginContext.Log.Info($"Scan qr");
            // The `as` cast turns any non-card result into null, so a cancelled dialog and a wrong
            // input kind both return null.
            var result = vm.ShowInputDialog(text, Resto.Front.Api.Data.View.InputDialogTypes.Card) as Resto.Front.Api.Data.View.CardInputDialogResult;
            if (result == null)
            {
                return null;
            }
            PluginContext.Log.Info("Qr: " + (result.Track2));
            return result.Track2;
        }

        /// <summary>
        /// Sets the payment type. If there are none, creates 
        /// </summary>
        /// <param name="orderId">Order ID</param>
        /// <param name="os">Procedure operations sequence</param>
        public static void SetPaymentTypes(Guid orderId, IOperationService os)
        {
            try
            {
                // The plugin's discount from an earlier pass is removed before a new one is
                // computed. ClearDiscount does nothing while the order is in Bill status.
                ClearDiscount(os,PluginContext.Operations.GetOrderById(orderId));
                PluginContext.Log.Info($"SetPaymentTypes");
                // No stored data means no card or phone is attached. A zero-sum SetType then
                // deletes any existing loyalty payment and the method ends.
                var data = ManzanaPlugin.Storage.GetData(orderId);
                if (data==null)
                {
                    SetType(ManzanaPlugin.PaymentTypeLoyalty, orderId, decimal.Zero, decimal.Zero, decimal.Zero, os);
                    return;
                }
                // The out date is kept in data.date because it forms the cheque Number; the fiscal
                // overload of GetChequeRequest takes a date to build its Number the same way.
                var request = GetChequeRequest(PluginContext.Operations.GetOrderById(orderId), data.card, data.phone, ChequeType_Type.Soft, out DateTime date,data?.coupons,data?.soft_cheque);
                data.date = date;
                request.ChequeType = ChequeType_Type.Soft;
                // The bonus to spend is requested only when withdraw is set: the smaller of the
                // order's ResultSum and the card's active balance. For example, a sum of 1500 and
                // a balance of 400 gives 400. This reads data.balance, so it must be filled
                // whenever withdraw is true.
                request.PaidByBonus =  data?.withdraw==true?Math.Min(PluginContext.Operations.GetOrderById(orderId).ResultSum, data.balance.CardActiveBalance):0;
                request.PaidByBonusSpecified = true;
                var response = Manzana.Payment(request);
                // If the response is not a ChequeResponseBase, soft_cheque becomes null and the
                // next line throws. The catch then zeroes the loyalty payment.
                data.soft_cheque = response as ChequeResponseBase;
                if (data.soft_cheque.Discount>0)
                {
                    // The discount amount is the service's Summ minus SummDiscounted; for example,
                    // 2000 − 1800 puts a 200 discount on the order. When Discount is zero, the
                    // discount cleared at the start stays removed.
                    SetDiscount(data.soft_cheque.Summ-data.soft_cheque.SummDiscounted,PluginContext.Operations.GetOrderById(orderId),os);
                }
                if (data?.withdraw==true)
                {
                    // The order is read again after SetDiscount, so ResultSum already reflects the
                    // discount just applied.
                    var sum = PluginContext.Operations.GetOrderById(orderId).ResultSum;
                    PluginContext.Log.Info($"Withdraw: order sum sith discount: {sum}, available payment: {data.soft_cheque.AvailablePayment}");
                    // The bonus payment is capped by both the service's AvailablePayment and the
                    // discounted sum. For example, 300 available against a sum of 1800 gives 300,
                    // set with min 0 and max 300.
                    data.bonus = Math.Min(data.soft_cheque.AvailablePayment, sum);
                    if (data.bonus > 0)
                        SetType(ManzanaPlugin.PaymentTypeLoyalty, orderId, data.bonus, 0, data.bonus, os);
                    else
                    {
                        // When nothing can be paid by bonus, the payment item is removed and
                        // withdraw is reset, so the stored data no longer claims a bonus payment.
                        SetType(ManzanaPlugin.PaymentTypeLoyalty, orderId, 0, 0, 0, os);
                        data.withdraw = false;
                    }
                }
                else
                {
                    // Without withdraw, a zero sum deletes any loyalty payment left from an
                    // earlier pass.
                    SetType(ManzanaPlugin.PaymentTypeLoyalty, orderId, 0, 0, 0, os);
                }
                PluginContext.Log.Info($"Discount: "+data.soft_cheque.Discount);
            }
            catch (Exception e)
            {
                // A failure is logged and the loyalty payment item is removed, so no bonus payment
                // stays on the order without the service's answer.
                PluginContext.Log.Error(e.ToString());
                // The catch removes the loyalty payment for any failure after the discount was
                // cleared, including a missing service response.
                SetType(ManzanaPlugin.PaymentTypeLoyalty, orderId, 0, 0, 0, os);
            }
        }

        /// <summary>
        /// Gets the discount.
        /// </summary>
        public static IDiscountType Discount
        {
            get
            {
                // The discount types are fetched again on each access. SetDiscount and
                // ClearDiscount read this property several times per call.
                var discount_types = PluginContext.Operations.GetDiscountTypes();
                if (discount_types==null)
                {
                    return null;
                }
                else
                {
                    // The name must equal the discount_type setting exactly. With no match, the
                    // result is null, and callers that read Discount.Id then throw.
                    return discount_types.FirstOrDefault(a => a.Name == Properties.Settings.Default.discount_type);
                }
            }
        }


        /// <summary>
        /// Sets discount item on the order.
        /// </summary>
        /// <param name="discount_sum"></param>
        /// <param name="order">Order</param>
        /// <param name="os">Operations queue</param>
        public static void SetDiscount(decimal discount_sum,IOrder order,IOperationService os)
        {
            PluginContext.Log.Info("Settings discount: "+discount_sum);
            // Only the first applied discount is compared. If it already has the configured type
            // and the same sum, the order is left untouched, so repeated calls do not re-add the
            // discount.
            var discount = order.AppliedDiscounts.FirstOrDefault();
            if (discount!=null&&discount.Discount.DiscountType.Id==Discount.Id&&discount.DiscountSum==discount_sum)
            {
                PluginContext.Log.Info($"Скидка уже присутствует");
                return;
            }
            // A billed order is moved out of Bill status first, because ClearDiscount returns
            // early on Bill orders and would leave the old discount in place.
            if (order.Status==OrderStatus.Bill)
            {
                PluginContext.Log.Info($"Cancel bill");
                os.CancelBill(PluginContext.Operations.AuthenticateByPin("<service-pin>"), order);
            }
            ClearDiscount(os,order);
            PluginContext.Log.Info($"SetDiscount sum: "+discount_sum);
            PluginContext.Log.Info($"DiscountType: "+Discount?.Name);
            try
            {
                // A zero or negative sum leaves the order without the plugin discount, since
                // ClearDiscount has already run. The order is fetched again by Id so the current
                // state is passed in.
                if (discount_sum>0)
                {
                    os.AddFlexibleSumDiscount(discount_sum, Discount,PluginContext.Operations.GetOrderById(order.Id), os.AuthenticateByPin("<service-pin>"));
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, so callers cannot tell whether the discount was
                // applied.
                PluginContext.Log.Error(e.ToString());
            }
        }



        /// <summary>
        /// Removes the discount from the order
        /// </summary>
        /// <param name="os">Operations queue</param>
        /// <param name="order">Order</param>
        public static void ClearDiscount(IOperationService os, IOrder order)
        {
            try
            {
                // Orders in Bill status are skipped entirely; SetDiscount cancels the bill before
                // calling here.
                if (PluginContext.Operations.GetOrderById(order.Id).Status==OrderStatus.Bill)
                {
                    return;
                }
                PluginContext.Log.Info($"ClearDiscount");
                // The check uses a freshly fetched order, but the discount to delete is taken from
                // the passed order's AppliedDiscounts. If no discount type matches the setting,
                // Discount.Id throws inside the lambda once any discount is applied, and the catch
                // logs it.
                if (PluginContext.Operations.GetOrderById(order.Id).AppliedDiscounts.FirstOrDefault(a => a.Discount.DiscountType.Id == Discount.Id)?.Discount != null)
                {
                    os.DeleteDiscount(order.AppliedDiscounts.FirstOrDefault(a => a.Discount.DiscountType.Id == Discount.Id)?.Discount, PluginContext.Operations.GetOrderById(order.Id), os.AuthenticateByPin("<service-pin>"));
                }
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Sets the payment type for the order.
        /// </summary>
        /// <param name="type">Payment type</param>
        /// <param name="orderId">Order ID</param>
        /// <param name="sum">Payment amount</param>
        /// <param name="min">Minimum amount of payment</param>
        /// <param name="max">Maximum amount of payment</param>
        /// <param name="operations">Procedure operations sequence</param>
        public static void SetType(IPaymentType type,Guid orderId,decimal sum,decimal min,decimal max,IOperationService operations)
        {
            try
            {
                PluginContext.Log.Info("Set type "+type?.Name+" "+sum);
                var order = PluginContext.Operations.GetOrderById(orderId);
                // Each call uses its own edit session, and that session is submitted only when a
                // payment item is deleted, changed or added.
                var session = operations.CreateEditSession();
                // The existing payment is matched by payment type Id, so at most the first item of
                // that type is edited.
                var initial_payment = order.Payments.FirstOrDefault(a => a.Type.Id == type.Id);
                if (initial_payment!=null)
                {
                    // A zero sum deletes the item; any other sum rewrites the amount together with
                    // its min and max bounds.
                    if (sum==0)
                    {
                        PluginContext.Log.Info($"Delete type {initial_payment.Type.Name}");
                        session.DeletePaymentItem(initial_payment, order);
                    }
                    else
                    {
                        PluginContext.Log.Info($"Change type {initial_payment.Type.Name}");
                        session.ChangePaymentItemSum(sum, min, max, initial_payment, order);
                    }
                    // Changes are submitted under the service PIN, not under the current user's
                    // credentials.
                    operations.SubmitChanges(operations.AuthenticateByPin("<service-pin>"), session);
                }
                else if (sum!=0)
                {
                    PluginContext.Log.Info($"add type {type.Name}");
                    // The new item is added with the sum and then passed through
                    // ChangePaymentItemSum, because only that call applies the min and max bounds.
                    // For example, SetPaymentTypes passes (bonus, 0, bonus).
                    var new_payment=session.AddPaymentItem(sum, null, type, order);
                    session.ChangePaymentItemSum(sum, min, max, new_payment, order);
                    operations.SubmitChanges(operations.AuthenticateByPin("<service-pin>"), session);
                }
            }
            catch (Exception e)
            {
                // Errors, including a null type, are logged and swallowed, and the order stays as
                // it was before the call.
                PluginContext.Log.Error(e.ToString());
            }
        }
        /// <summary>
        /// Generates data for the payment manager request
        /// </summary>
        /// <param name="order">Order</param>
        /// <param name="card">Card loyalty code</param>
        /// <param name="phone">The phone number</param>
        /// <param name="type">Cheque type</param>
        /// <param name="date">Transaction date</param>
        /// <param name="coupons">Используемые купоны</param>
        /// <returns></returns>
        internal static ChequeRequestBase GetChequeRequest(IOrder order,string card,string phone,ChequeType_Type type, out DateTime date, List<string> coupons = null,ChequeResponseBase soft_cheque=null)
        {
            // The date captured here forms the cheque Number; the request's DateTime field is read
            // from the clock separately.
            date = DateTime.Now;
            // Card choice: a given card is sent as a card number. A phone alone leaves Card null,
            // so the guest is identified by MobilePhone. With neither, default_card from the
            // settings is sent. Number is the 14-digit timestamp followed by the order number.
            // Summ and SummDiscounted are both the full sum with a zero discount, so the service
            // sees the undiscounted order built by GetLines.
            var order_request = new ChequeRequestBase()
            {
                RequestID = Guid.NewGuid().ToString(),
                Card = (card != null || phone != null) ?
                (card!=null)?new Card_Type
                {
                    Item = card,
                    ItemElementName = ItemChoiceType.CardNumber
                    
                }:null:new Card_Type
                {
                    Item = Properties.Settings.Default.default_card,
                    ItemElementName = ItemChoiceType.CardNumber
                },
                MobilePhone = (phone != null) ? new MobilePhone_Type
                {
                    Number = phone
                }:null,
                DateTime = DateTime.Now,
                Organization = Properties.Settings.Default.organization,
                BusinessUnit = Properties.Settings.Default.buisness_unit,
                POS = Properties.Settings.Default.pos_id,
                DiscountSpecified = true,
                Discount = 0,
                Number = date.ToString("yyyyMMddHHmmss") + order.Number.ToString(),
                OperationType = OperationType_Type.Sale,
                Timeout = 300,
                TimeoutSpecified = true,
                Summ = order.FullSum,
                SummSpecified = true,
                SummDiscountedSpecified = true,
                SummDiscounted = order.FullSum,
                Item = GetLines(order).ToArray(),
                PaidByBonusSpecified = true,
                PaidByMoneySpecified = true,
                PaidByStatusBonusSpecified = true

            };
            // The cheque type comes from the caller; SetPaymentTypes sets it to Soft again after
            // this returns.
            order_request.ChequeType = type;

            order_request.ChequeTypeSpecified = true;
            // Without coupons, the Coupons field stays unset rather than being an empty array.
            if (coupons!=null)
            {
                order_request.Coupons = coupons.Select(a => new Coupon_Type { Number = a }).ToArray();
            }
            return order_request;
        }

        /// <summary>
        /// Gets the ChequeRequest item corresponding to the payment of the order 
        /// order - order
        /// data - manzana object
        /// cheque - transaction payment cheque
        /// date - transaction date
        /// </summary>
        /// <param name="order"></param>
        /// <param name="data"></param>
        /// <param name="cheque"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        internal static ChequeRequestBase GetChequeRequest(IOrder order, ManzanaData data, ChequeResponseBase cheque, DateTime date)
        {
            
            // The card and phone tolerate null data and follow the same card-choice rules as the
            // other overload, but data.bonus below is read directly.
            var card = data?.card;
            var phone = data?.phone;
            // This builds a fiscal cheque from an earlier response: the lines, discount and
            // discounted sum are copied from cheque, and PaidByBonus comes from data.bonus. The
            // Number is built from the passed date, so passing the date the soft request used
            // gives the same Number.
            var order_request = new ChequeRequestBase()
            {
                RequestID = Guid.NewGuid().ToString(),
                Card = (card != null || phone != null) ?
                (card != null) ? new Card_Type
                {
                    Item = card,
                    ItemElementName = ItemChoiceType.CardNumber

                } : null : new Card_Type
                {
                    Item = Properties.Settings.Default.default_card,
                    ItemElementName = ItemChoiceType.CardNumber
                },
                MobilePhone = (phone != null) ? new MobilePhone_Type
                {
                    Number = phone
                } : null,
                DateTime = DateTime.Now,
                Organization = Properties.Settings.Default.organization,
                BusinessUnit = Properties.Settings.Default.buisness_unit,
                POS = Properties.Settings.Default.pos_id,
                Number = date.ToString("yyyyMMddHHmmss") + order.Number.ToString(),
                OperationType = OperationType_Type.Sale,
                Timeout = 300,
                TimeoutSpecified = true,
                Summ = order.FullSum,
                SummSpecified = true,
                SummDiscountedSpecified = true,
                SummDiscounted = cheque.SummDiscounted,
                Item = cheque.Item,
                DiscountSpecified = true,
                Discount = cheque.Discount,
                PaidByBonusSpecified = true,
                PaidByBonus = data.bonus,
                PaidByMoneySpecified = true,
                PaidByStatusBonusSpecified = true,
                ChequeType = ChequeType_Type.Fiscal,
                ChequeTypeSpecified = true,
                Coupons = data?.coupons?.Select(a=> new Coupon_Type { Number=a})?.ToArray()

            };

            return order_request;
        }

        /// <summary>
        /// Gets an order line order request
        /// order - order
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private static List<ChequeItem_Type> GetLines(IOrder order)
        {
            // Deleted items are skipped. Position numbers start at 1 and run on without gaps
            // across products, their modifiers, components and common modifiers, in that nesting
            // order.
            var res = new List<ChequeItem_Type>();
            int i = 1;
            foreach (var item in order.Items.Where(a=>!a.Deleted))
            {
                // A product row has Summ = Amount × Price with no discount, so SummDiscounted
                // equals Summ; for example, 2 × 150 gives 300 for both.
                if (item is IOrderProductItem)
                {
                    var item_product = item as IOrderProductItem;
                    res.Add(new ChequeItem_Type()
                    {
                        PositionNumber = (i++).ToString(),
                        Article = item_product.Product.Number,
                        Price = item_product.Price,
                        PriceSpecified = true,
                        Quantity = item_product.Amount,
                        Summ = item_product.Amount * item_product.Price,
                        SummDiscounted = item_product.Amount * item_product.Price,
                        SummSpecified = true,
                        SummDiscountedSpecified = true,
                        DiscountSpecified = true,
                        ArticleName = item_product.Product.Name,
                    });
                    // Each modifier follows its product as a separate row, with its own Amount and
                    // Price rather than the product's amount.
                    foreach (var modifier in item_product.AssignedModifiers)
                    {
                        res.Add(new ChequeItem_Type()
                        {
                            PositionNumber = (i++).ToString(),
                            Article = modifier.Product.Number,
                            Price = modifier.Price,
                            PriceSpecified = true,
                            Quantity = modifier.Amount,
                            Summ = modifier.Price * modifier.Amount,
                            SummDiscounted = modifier.Price * modifier.Amount,
                            SummSpecified = true,
                            SummDiscountedSpecified = true,
                            DiscountSpecified = true,
                            ArticleName = modifier.Product.Name
                        });
                    }
                }
                // This is a separate if, not else-if, so an item that is both a product and a
                // compound item would be listed twice.
                if (item is IOrderCompoundItem)
                {
                    var item_compound = item as IOrderCompoundItem;

                    // The primary component is priced with its own Price but takes the compound
                    // item's Amount; for example, 2 × 300 gives 600.
                    if (item_compound.PrimaryComponent != null)
                    {
                        var component = item_compound.PrimaryComponent;
                        res.Add(new ChequeItem_Type()
                        {
                            PositionNumber = (i++).ToString(),
                            Article = component.Product.Number,
                            Price = component.Price,
                            PriceSpecified = true,
                            Quantity = item_compound.Amount,
                            Summ = item_compound.Amount * component.Price,
                            SummDiscounted = item_compound.Amount * component.Price,
                            SummSpecified = true,
                            SummDiscountedSpecified = true,
                            DiscountSpecified = true,
                            ArticleName = component.Product.Name
                        });
                        // The primary component's modifiers come right after it, each with its own
                        // amount.
                        foreach (var modifier in component.Modifiers)
                        {
                            res.Add(new ChequeItem_Type()
                            {
                                PositionNumber = (i++).ToString(),
                                Article = modifier.Product.Number,
                                Price = modifier.Price,
                                PriceSpecified = true,
                                Quantity = modifier.Amount,
                                Summ = modifier.Price * modifier.Amount,
                                SummDiscounted = modifier.Price * modifier.Amount,
                                SummSpecified = true,
                                SummDiscountedSpecified = true,
                                DiscountSpecified = true,
                                ArticleName = modifier.Product.Name
                            });
                        }
                    }
                    // The secondary component is listed the same way, after all rows of the
                    // primary component.
                    if (item_compound.SecondaryComponent != null)
                    {
                        var component = item_compound.SecondaryComponent;
                        res.Add(new ChequeItem_Type()
                        {
                            PositionNumber = (i++).ToString(),
                            Article = component.Product.Number,
                            Price = component.Price,
                            PriceSpecified = true,
                            Quantity = item_compound.Amount,
                            Summ = item_compound.Amount * component.Price,
                            SummDiscounted = item_compound.Amount * component.Price,
                            SummSpecified = true,
                            SummDiscountedSpecified = true,
                            DiscountSpecified = true,
                            ArticleName = component.Product.Name
                        });
                        foreach (var modifier in component.Modifiers)
                        {
                            res.Add(new ChequeItem_Type()
                            {
                                PositionNumber = (i++).ToString(),
                                Article = modifier.Product.Number,
                                Price = modifier.Price,
                                PriceSpecified = true,
                                Quantity = modifier.Amount,
                                Summ = modifier.Price * modifier.Amount,
                                SummDiscounted = modifier.Price * modifier.Amount,
                                SummSpecified = true,
                                SummDiscountedSpecified = true,
                                DiscountSpecified = true,
                                ArticleName = modifier.Product.Name
                            });
                        }
                    }
                   
                    // Modifiers shared by the whole compound item come last, after both
                    // components.
                    foreach (var modifier in item_compound.CommonModifiers)
                    {
                        res.Add(new ChequeItem_Type()
                        {
                            PositionNumber = (i++).ToString(),
                            Article = modifier.Product.Number,
                            Price = modifier.Price,
                            PriceSpecified = true,
                            Quantity = modifier.Amount,
                            Summ = modifier.Price * modifier.Amount,
                            SummDiscounted = modifier.Price * modifier.Amount,
                            SummSpecified = true,
                            SummDiscountedSpecified = true,
                            DiscountSpecified = true,
                            ArticleName = modifier.Product.Name
                        });
                    }
                }
            }
            // An order with no undeleted items gives an empty list, so the request carries an
            // empty Item array.
            return res;
        }
    }
}
