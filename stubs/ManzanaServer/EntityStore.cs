// Stand-in for the loyalty account's entity service (EntityService.svc, contract IService at
// http://tempuri.org/): Create, Update and Get of records keyed by entity name and pl_externalid.
using System.Xml.Linq;

class EntityStore
{
    static readonly XNamespace T = "http://tempuri.org/";
    readonly Dictionary<string, List<Dictionary<string, string>>> records = new();   // entity name -> records

    // <Create|Update|Get><request><Attributes><AttributeKeyValuePair><Key/><Value/>…</Attributes><EntityId/><EntityName/><SourceName/></request></…>
    public XElement Handle(XElement operation)
    {
        var name = operation.Name.LocalName;
        var request = Child(operation, "request") ?? throw new FormatException($"{name} has no request element");
        var entity = Value(request, "EntityName");
        if (string.IsNullOrEmpty(entity)) throw new FormatException("EntityName is missing");
        var attributes = Child(request, "Attributes")?.Elements()
            .Select(p => (Key: Value(p, "Key"), Value: Value(p, "Value") ?? ""))
            .Where(p => !string.IsNullOrEmpty(p.Key)).ToList() ?? new();
        if (!records.TryGetValue(entity, out var list)) records[entity] = list = new();
        var idKey = entity + "Id";

        int code;
        string table = null;
        switch (name)
        {
            case "Create":
                var external = attributes.LastOrDefault(a => a.Key == "pl_externalid").Value;
                if (external != null && list.Any(r => r.GetValueOrDefault("pl_externalid") == external)) { code = 1; break; }
                var created = new Dictionary<string, string>();
                foreach (var a in attributes) created[a.Key] = a.Value;
                created[idKey] = Guid.NewGuid().ToString();
                list.Add(created);
                code = 0;
                break;
            case "Update":
                var found = Guid.TryParse(Value(request, "EntityId"), out var id)
                    ? list.FirstOrDefault(r => Guid.TryParse(r.GetValueOrDefault(idKey), out var rid) && rid == id) : null;
                if (found == null) { code = 2; break; }
                foreach (var a in attributes.Where(a => a.Key != idKey)) found[a.Key] = a.Value;
                code = 0;
                break;
            case "Get":
                var match = list.FirstOrDefault(r => attributes.All(a => r.GetValueOrDefault(a.Key) == a.Value));
                if (match == null) { code = 3; break; }
                var items = new XElement("Items", new XElement("Item", match.Select(p =>
                    new XElement("AttributeKeyValuePair", new XElement("Key", p.Key), new XElement("Value", p.Value)))));
                table = "<![CDATA[" + items.ToString(SaveOptions.DisableFormatting) + "]]>";
                code = 0;
                break;
            default:
                throw new FormatException($"Unknown operation {name}");
        }
        return new XElement(T + name + "Response", new XElement(T + name + "Result",
            new XElement(T + "ErrorCode", code),
            table == null ? null : new XElement(T + "TableData", table)));
    }

    static XElement Child(XElement e, string name) => e?.Elements().FirstOrDefault(x => x.Name.LocalName == name);
    static string Value(XElement e, string name) => Child(e, name)?.Value;
}
