using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Common;
using System.Linq;
using DataModel;
using DataModel.Models;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        private class FixedTokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection) => "2008";
        }

        static StoreTests()
        {
            DbConfiguration.Loaded += (s, a) => a.ReplaceService<IManifestTokenResolver>((r, k) => new FixedTokenResolver());
        }

        [Fact]
        public void XmlLoaderAddsRuleData()
        {
            using (var context = new ScrutinusContext())
            {
                Database.SetInitializer<ScrutinusContext>(null);
                new XmlLoader().LoadFromXml(context, "DataModel.InitialData.Rules.xml");
                Assert.Equal("Judge", context.Set<Role>().Local.First().RoleLong);
            }
        }
    }
}
