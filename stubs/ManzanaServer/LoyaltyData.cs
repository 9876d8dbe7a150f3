// Stand-in for the loyalty service's own database: guests' cards, coupons and personal offers,
// read from a small JSON file at start and kept in memory (changes are not written back).
using System.Text.Json;
using System.Text.Json.Nodes;

class LoyaltyData
{
    public string Login { get; set; }
    public string Password { get; set; }
    public string ManagerSession { get; set; }
    public List<CardData> Cards { get; set; } = new();
    public List<CouponData> Coupons { get; set; } = new();
    // contact id -> offers, each a JSON object as the campaigns GET shows it (Name or ProductListName, ActualStart, ActualEnd, ...)
    public Dictionary<string, List<JsonObject>> Campaigns { get; set; } = new();

    public static LoyaltyData Load(string path) =>
        JsonSerializer.Deserialize<LoyaltyData>(File.ReadAllText(path),
            new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower });
}

class CardData
{
    public string Number { get; set; }
    public string Phone { get; set; }
    public string FullName { get; set; }
    public string ContactId { get; set; }
    public decimal Balance { get; set; }
    public decimal Discount { get; set; }   // percent off the cheque
    public decimal Charge { get; set; }     // percent of the money paid that is charged as bonus
}

class CouponData
{
    public string Number { get; set; }
    public decimal Discount { get; set; }   // percent, added to the card's
    public string Description { get; set; }
}
