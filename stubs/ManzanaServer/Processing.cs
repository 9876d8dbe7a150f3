// Stand-in for the loyalty service's POS processing (POSProcessing.asmx, ProcessRequest):
// BalanceRequest and ChequeRequest (Soft/Fiscal; Sale, Return, Rollback) computed from the
// request and the cards, coupons and remembered fiscal sales.
using System.Globalization;
using System.Xml.Linq;

class Processing
{
    static readonly XNamespace N = "http://loyalty.manzanagroup.ru/loyalty.xsd";
    readonly LoyaltyData data;
    readonly Dictionary<string, Sale> sales = new();   // fiscal sales by cheque Number
    long transaction = 1000;

    class Sale { public CardData Card; public decimal Paid, Charged; public bool Returned; }

    public Processing(LoyaltyData data) => this.data = data;

    // <ProcessRequest><request>(BalanceRequest|ChequeRequest)*</request><orgName/></ProcessRequest>
    public XElement Handle(XElement operation)
    {
        if (operation.Name.LocalName != "ProcessRequest") throw new FormatException($"Unknown operation {operation.Name.LocalName}");
        var request = Child(operation, "request") ?? throw new FormatException("ProcessRequest has no request element");
        var result = new XElement(N + "ProcessRequestResult");
        foreach (var item in request.Elements())
            result.Add(item.Name.LocalName switch
            {
                "BalanceRequest" => Balance(item),
                "ChequeRequest" => Cheque(item),
                _ => throw new FormatException($"Unsupported request {item.Name.LocalName}"),
            });
        return new XElement(N + "ProcessRequestResponse", result);
    }

    XElement Balance(XElement request)
    {
        var card = FindCard(request);
        if (card == null) return Head("BalanceResponse", request, 80241, "Карта не найдена");
        var response = Head("BalanceResponse", request, 0, "OK");
        AddCard(response, card, $"Скидка {Text(card.Discount)}%");
        return response;
    }

    XElement Cheque(XElement request)
    {
        var card = FindCard(request);
        if (card == null) return Head("ChequeResponse", request, 80241, "Карта не найдена");
        bool fiscal = (string)request.Attribute("ChequeType") == "Fiscal";
        var operation = Value(request, "OperationType") ?? "Sale";
        var number = Value(request, "Number") ?? "";
        var paid = Dec(Value(request, "PaidByBonus"));

        // Coupons: each known one adds its percent to the card's.
        var coupons = Child(request, "Coupons")?.Elements().Where(e => e.Name.LocalName == "Coupon")
            .Select(e => (Number: Value(e, "Number") ?? "", Known: data.Coupons.FirstOrDefault(c => c.Number == (Value(e, "Number") ?? "").Trim())))
            .ToList();
        var percent = Math.Min(100m, card.Discount + (coupons?.Where(c => c.Known != null).Select(c => c.Known).Distinct().Sum(c => c.Discount) ?? 0m));

        // Lines priced from the request; without lines the cheque's Summ is used.
        var lines = request.Elements().Where(e => e.Name.LocalName == "Item").Select((e, i) =>
        {
            var summ = Round(Dec(Value(e, "Price")) * Dec(Value(e, "Quantity")));
            return new XElement(N + "Item",
                El("PositionNumber", Value(e, "PositionNumber") ?? (i + 1).ToString()),
                El("Article", Value(e, "Article")),
                El("ArticleName", Value(e, "ArticleName")),
                El("Price", Dec(Value(e, "Price"))),
                El("Quantity", Dec(Value(e, "Quantity"))),
                El("Summ", summ),
                El("Discount", percent),
                El("SummDiscounted", Discounted(summ, percent)));
        }).ToList();
        var total = lines.Count > 0 ? lines.Sum(l => Dec(Value(l, "Summ"))) : Dec(Value(request, "Summ"));
        var discounted = lines.Count > 0 ? lines.Sum(l => Dec(Value(l, "SummDiscounted"))) : Discounted(total, percent);

        string cashier;
        if (!fiscal)
        {
            var charge = Round(Math.Max(0, discounted - Math.Min(paid, card.Balance)) * card.Charge / 100);
            cashier = operation == "Sale" ? $"Скидка {Text(percent)}%, к начислению {Text(charge)}" : $"Скидка {Text(percent)}%";
        }
        else if (operation == "Sale")
        {
            if (sales.TryGetValue(number, out var done))
                cashier = $"Чек {number} уже обработан: списано {Text(done.Paid)}, начислено {Text(done.Charged)}";
            else if (paid > card.Balance)
                return Head("ChequeResponse", request, 80265, "Недостаточно бонусов");
            else
            {
                var charged = Round(Math.Max(0, discounted - paid) * card.Charge / 100);
                card.Balance += charged - paid;
                sales[number] = new Sale { Card = card, Paid = paid, Charged = charged };
                cashier = $"Скидка {Text(percent)}%, списано {Text(paid)}, начислено {Text(charged)}";
            }
        }
        else   // Fiscal Return/Rollback: the plug-in sends "999" + the sale's Number
        {
            Sale sale = null;
            if (number.StartsWith("999")) sales.TryGetValue(number.Substring(3), out sale);
            if (sale == null) sales.TryGetValue(number, out sale);
            if (sale == null || sale.Returned) return Head("ChequeResponse", request, 81380, "Чек не найден");
            sale.Card.Balance += sale.Paid - sale.Charged;
            sale.Returned = true;
            card = sale.Card;
            cashier = $"Возврат: возвращено {Text(sale.Paid)}, списано {Text(sale.Charged)}";
        }

        var response = Head("ChequeResponse", request, 0, "OK");
        AddCard(response, card, cashier);
        response.Add(El("Summ", total), El("Discount", percent), El("SummDiscounted", discounted),
            El("AvailablePayment", Math.Max(0, Math.Min(card.Balance, discounted))));
        if (coupons != null)
            response.Add(new XElement(N + "Coupons", coupons.Select(c => new XElement(N + "Coupon",
                El("Number", c.Number),
                El("ApplicabilityMessage", c.Known != null ? "Купон применен" : "Купон не найден"),
                El("ApplicabilityCode", c.Known != null ? "1" : "0"),
                El("Description", c.Known?.Description)))));
        response.Add(lines);
        return response;
    }

    // Card by Card/CardNumber (or Card/Track2), else by MobilePhone/Number compared on the last 10 digits.
    CardData FindCard(XElement request)
    {
        var card = Child(request, "Card");
        var number = (Value(card, "CardNumber") ?? Value(card, "Track2"))?.Trim();
        var found = string.IsNullOrEmpty(number) ? null : data.Cards.FirstOrDefault(c => c.Number == number);
        var phone = Digits(Value(Child(request, "MobilePhone"), "Number"));
        return found ?? (phone.Length == 0 ? null : data.Cards.FirstOrDefault(c => Digits(c.Phone) == phone));
    }

    // ResponseBase: TransactionID, RequestID, Processed, ReturnCode, Message.
    XElement Head(string name, XElement request, int code, string message) => new XElement(N + name,
        El("TransactionID", ++transaction),
        El("RequestID", Value(request, "RequestID")),
        El("Processed", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff")),
        El("ReturnCode", code),
        El("Message", message));

    static void AddCard(XElement response, CardData card, string cashierMessage) => response.Add(
        El("CardBalance", card.Balance),
        El("CardActiveBalance", card.Balance),
        El("CashierMessage", cashierMessage),
        El("FullName", card.FullName),
        El("ContactID", card.ContactId),
        new XElement(N + "Card", El("CardNumber", card.Number)));

    static XElement El(string name, object value) => value == null ? null
        : new XElement(N + name, value is decimal d ? Text(d) : value);
    static XElement Child(XElement e, string name) => e?.Elements().FirstOrDefault(x => x.Name.LocalName == name);
    static string Value(XElement e, string name) => Child(e, name)?.Value;
    static decimal Dec(string s) => string.IsNullOrWhiteSpace(s) ? 0m : decimal.Parse(s.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture);
    static decimal Round(decimal d) => Math.Round(d, 2, MidpointRounding.AwayFromZero);
    static decimal Discounted(decimal summ, decimal percent) => Round(summ * (1 - percent / 100));
    static string Text(decimal d) => d.ToString(CultureInfo.InvariantCulture);
    static string Digits(string s)
    {
        var digits = new string((s ?? "").Where(char.IsDigit).ToArray());
        return digits.Length > 10 ? digits.Substring(digits.Length - 10) : digits;
    }
}
