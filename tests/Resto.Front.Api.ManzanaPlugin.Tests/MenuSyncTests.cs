// Menu sync to the loyalty account through Manzana.GetOrCreateArticle and the plugins-menu buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FrontHost;
using Resto.Front.Api.Data.Assortment;
using Xunit;

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    [Collection("loyalty")]
    public class MenuSyncTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a fresh host and disposes it.
        /// </summary>
        private readonly PluginHost host = new PluginHost();

        /// <summary>
        /// Taking the fixture makes xUnit start the server, and so point the settings at it, before
        /// this class is built. The instance itself is not kept.
        /// </summary>
        public MenuSyncTests(LoyaltyServer server) { }

        public void Dispose() => host.Dispose();

        /// <summary>The account's record as the service answers it; null when there is none.</summary>
        private static Dictionary<string, string> Record(string entity, string number)
        {
            // An error code other than 0 is read as "no record", which the tests use to prove that
            // an article was not sent.
            var response = Manzana.GetEntity(entity, number);
            if (response.ErrorCode != 0)
                return null;
            // TableData holds XML wrapped in CDATA markers, which are stripped before parsing.
            // Every AttributeKeyValuePair in it becomes one key and value, and a repeated key
            // would make ToDictionary throw.
            return XElement.Parse(response.TableData.Replace("<![CDATA[", "").Replace("]]>", ""))
                .Descendants("AttributeKeyValuePair").ToDictionary(a => (string)a.Element("Key"), a => (string)a.Element("Value"));
        }

        [Fact]
        public void ArticleIsCreatedUnderItsGroupChainThenOnlyNameAndPriceAreUpdated()
        {
            // The list is the group chain from top to bottom. The first group is expected as a
            // pl_articleextgroup record and the second as a pl_articlegroup under it.
            var groups = new List<IProductGroup> { new ProductGroup("G-10", "Кухня"), new ProductGroup("G-11", "Супы/горячее") };

            Manzana.GetOrCreateArticle(new Product("A-10", "Суп 1/2", 150m), groups);
            var upper = Record("pl_articleextgroup", "G-10");
            var lower = Record("pl_articlegroup", "G-11");
            var article = Record("pl_article", "A-10");

            Assert.Equal(upper["pl_articleextgroupId"], lower["pl_articleextgroup"]);
            // Names lose their slash: "Супы/горячее" is stored as "Супыгорячее", and "Суп 1/2" as
            // "Суп 12".
            Assert.Equal("Супыгорячее", lower["pl_name"]);
            Assert.Equal(lower["pl_articlegroupId"], article["pl_articlegroup"]);
            Assert.Equal("Суп 12", article["pl_name"]);

            // A second call for the same article number with a new name and price returns the
            // attributes it sent. Only pl_name and pl_price are expected, and the group link stays
            // as created.
            var sent = Manzana.GetOrCreateArticle(new Product("A-10", "Суп", 170m), groups);

            Assert.Equal(new[] { "pl_name", "pl_price" }, sent.Select(a => a.Key).OrderBy(a => a));
            article = Record("pl_article", "A-10");
            Assert.Equal("Суп", article["pl_name"]);
            // 170m.ToString() follows the test's current culture, so this check expects the stored
            // price in that culture's format.
            Assert.Equal(170m.ToString(), article["pl_price"]);
            Assert.Equal(lower["pl_articlegroupId"], article["pl_articlegroup"]);
        }

        [Fact]
        public void MenuSyncSendsDishesServicesAndTheirModifiers()
        {
            // Builds a menu of one group holding a dish with one simple and one group modifier, a
            // service, and a goods item.
            var group = host.Front.AddMenuGroup(new ProductGroup("G-20", "Бар"));
            group.AddProduct(new Product("A-20", "Чай", 50m).AddSimpleModifier(new Product("A-21", "Сахар", 0m, ProductType.Modifier)).AddGroupModifier(new Product("A-22", "Лимон", 10m, ProductType.Modifier)));
            group.AddProduct(new Product("A-23", "Доставка", 100m, ProductType.Service));
            group.AddProduct(new Product("A-24", "Чай листовой", 300m, ProductType.Goods));

            host.Front.PressPluginsMenuButton("синхронизация меню");

            // The dish, both its modifiers and the service land in the group's pl_articlegroup,
            // while the goods item A-24 is not sent at all.
            foreach (var number in new[] { "A-20", "A-21", "A-22", "A-23" })
                Assert.Equal(Record("pl_articlegroup", "G-20")["pl_articlegroupId"], Record("pl_article", number)["pl_articlegroup"]);
            Assert.Null(Record("pl_article", "A-24"));
        }

        [Fact]
        public void OneDishIsSentByItsArticleNumber()
        {
            host.Front.AddMenuProduct(new Product("A-30", "Кофе", 90m).AddSimpleModifier(new Product("A-32", "Сироп", 20m, ProductType.Modifier)).AddGroupModifier(new Product("A-33", "Молоко", 10m, ProductType.Modifier)));
            host.Front.AddMenuProduct(new Product("A-31", "Какао", 95m).AddSimpleModifier(new Product("A-34", "Зефир", 15m, ProductType.Modifier)).AddGroupModifier(new Product("A-35", "Сливки", 10m, ProductType.Modifier)));
            // Queues the answer that the button's input dialog will receive, which is the article
            // number of the second dish.
            host.Front.ViewManager.Enqueue("A-31");

            host.Front.PressPluginsMenuButton("Отправить блюдо");

            // Only the chosen dish and its own modifiers are sent, so the other dish and its
            // modifiers stay absent.
            foreach (var number in new[] { "A-30", "A-32", "A-33" })
                Assert.Null(Record("pl_article", number));
            Assert.Equal("Какао", Record("pl_article", "A-31")["pl_name"]);
            Assert.NotNull(Record("pl_article", "A-34"));
            Assert.NotNull(Record("pl_article", "A-35"));
        }
    }
}
