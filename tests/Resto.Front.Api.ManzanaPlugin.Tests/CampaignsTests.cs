// The guest's personal campaigns against the loyalty service stand-in: offers one per line, "" for none.
using System;
using Xunit;

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    [Collection("loyalty")]
    public class CampaignsTests : IDisposable
    {
        private readonly PluginHost host = new PluginHost();

        public CampaignsTests(LoyaltyServer server) { }

        public void Dispose() => host.Dispose();

        [Fact]
        public void ContactWithTwoOffersGetsTheirNamesOnePerLine()
        {
            // The second offer has no Name, so its ProductListName is shown.
            Assert.Equal("Кофе в подарок к десерту\r\nЗавтраки -20%", Manzana.GetPersonalCampaigns(LoyaltyServer.GuestContactId));
        }

        [Fact]
        public void ContactWithoutOffersGetsEmptyText()
        {
            Assert.Equal("", Manzana.GetPersonalCampaigns(LoyaltyServer.EmptyContactId));
        }
    }
}
