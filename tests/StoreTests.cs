/*
 * Builds the Entity Framework model of ScrutinusContext and loads the embedded seed files, reading
 * only what sits in memory. The static constructor makes EF resolve every manifest token through
 * FixedTokenResolver, and NewContext clears the initializer, so neither step reaches a server.
 * Seeded entities are read from each set's Local view, which needs no query.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using DataModel;
using DataModel.Models;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SQL Server can't be had here: these build the model with a fixed manifest token and no
    /// database initializer, and check what runs in memory.
    /// </summary>
    public class StoreTests
    {
        static StoreTests()
        {
            // The replacement must be registered before EF loads its configuration, which happens
            // when a context is first used. The static constructor runs before this class's first
            // test.
            DbConfiguration.Loaded += (s, a) => a.ReplaceService<IManifestTokenResolver>((r, k) => new FixedTokenResolver());
        }

        private static ScrutinusContext NewContext()
        {
            var context = new ScrutinusContext();
            // This applies to every ScrutinusContext, so the first use of the model doesn't create
            // or check a database.
            Database.SetInitializer<ScrutinusContext>(null);
            return context;
        }

        [Fact]
        public void ModelBuildsWithoutAServer()
        {
            using (var context = NewContext())
            {
                // Reading the conceptual model makes EF build it. Since both navigation properties
                // share one relationship type, Round.Competition and Competition.Rounds are two
                // ends of the same association.
                var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
                var types = workspace.GetItems<EntityType>(DataSpace.CSpace);
                var roundCompetition = types.Single(t => t.Name == "Round").NavigationProperties["Competition"];
                var competitionRounds = types.Single(t => t.Name == "Competition").NavigationProperties["Rounds"];
                Assert.Same(roundCompetition.RelationshipType, competitionRounds.RelationshipType);
            }
        }

        [Fact]
        public void RuleFileSeedsRolesRoundTypesDancesAndSections()
        {
            using (var context = NewContext())
            {
                // The assertions read each set's Local view, the entities this load added to the
                // context.
                new DatabaseCreator(null).LoadFromXml(context, "DataModel.InitialData.Rules.xml");

                Assert.Equal("Judge", context.Set<Role>().Local.First().RoleLong);
                var roundTypes = context.Set<RoundType>().Local.ToList();
                // Round types come back in this order, and only Final has IsFinal set.
                Assert.Equal(new[] { "Round", "Redance", "First Round", "Final" }, roundTypes.Select(t => t.Name));
                Assert.Equal(new[] { false, false, false, true }, roundTypes.Select(t => t.IsFinal));
                Assert.Equal(10, context.Dances.Local.Count);
                Assert.Equal("Slow Waltz", context.Dances.Local.First().DanceName);
                Assert.NotEmpty(context.Set<Section>().Local);
            }
        }

        [Fact]
        public void CountryFileHoldsNameTabCodeLines()
        {
            using (var stream = typeof(XmlLoader).Assembly.GetManifestResourceStream("DataModel.InitialData.counties.txt"))
            {
                // The trailing newline is trimmed first, because the empty last line it would
                // leave can't match the name, tab and three-capital-letter pattern.
                var lines = new StreamReader(stream).ReadToEnd().TrimEnd('\n').Split('\n');
                Assert.All(lines, l => Assert.Matches("^[^\t]+\t[A-Z]{3}$", l));
                Assert.Contains("Germany\tGER", lines);
            }
        }

        private class FixedTokenResolver : IManifestTokenResolver
        {
            /// <summary>
            /// Returns "2008" for any connection without touching it.
            /// </summary>
            public string ResolveManifestToken(DbConnection connection)
            {
                return "2008";
            }
        }
    }
}
