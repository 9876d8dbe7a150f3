/*
 * A mutable per-order record that ListStorage stores as JSON; Json.NET writes the public fields
 * under their own names, and orderId is the key every storage lookup matches on.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;

namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Данные программы лояльности по одному заказу
    /// </summary>
    public class ManzanaData
    {
        public Guid orderId;
        public string card;
        public string phone;
        public BalanceResponseBase balance;
        public bool withdraw;
        public decimal bonus;
        public DateTime date;
        public ChequeResponseBase soft_cheque;
        public ChequeRequestBase fiscal_cheque;
        public List<string> coupons;
        public bool processed;
        public OrderState state;
    }
}
