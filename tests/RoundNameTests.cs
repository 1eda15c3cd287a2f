/*
 * Checks the names Round derives from its type, its number and its competition's other rounds, in
 * English and German. Rounds builds one competition whose rounds get ids from 40 and numbers from
 * 1, with type id 4 the only final. Names sets the process-wide application language before
 * reading Name, so the same rounds can be checked in another language.
 */
using System.Globalization;
using System.Linq;
using DataModel.Models;
using Scrutinus.Localization;
using Xunit;

namespace Tests
{
    public class RoundNameTests
    {
        /// <summary>
        /// A competition whose rounds have the given type ids, numbered from 1.
        /// </summary>
        private static Round[] Rounds(params int[] typeIds)
        {
            var competition = new Competition { Id = 12 };
            var rounds = typeIds.Select((t, i) => new Round
            {
                Id = 40 + i,
                Number = i + 1,
                RoundType = new RoundType { Id = t, IsFinal = t == 4 },
                Competition = competition
            }).ToArray();
            // Each round is added to the shared competition, whose other rounds change the
            // numbering, as the German names show.
            foreach (var round in rounds)
            {
                competition.Rounds.Add(round);
            }

            return rounds;
        }

        private static string[] Names(Round[] rounds, string language)
        {
            LocalizationService.ApplicationLanguage = new CultureInfo(language);
            return rounds.Select(r => r.Name).ToArray();
        }

        [Fact]
        public void NamesFollowTheApplicationLanguage()
        {
            var rounds = Rounds(1, 1, 1, 4);
            // English numbers rounds of the same type in order. German names the first one
            // Vorrunde, counts the later ones as Zwischenrunde starting from 1, and calls the
            // final Finale. ShortName, read after the de-AT call, abbreviates those names.
            Assert.Equal(new[] { "1. Round", "2. Round", "3. Round", "Final" }, Names(rounds, "en"));
            Assert.Equal(new[] { "1. Vorrunde", "1. Zwischenrunde", "2. Zwischenrunde", "Finale" }, Names(rounds, "de-AT"));
            Assert.Equal(new[] { "1. VR", "1. ZR", "2. ZR", "Finale" }, rounds.Select(r => r.ShortName));
        }

        [Fact]
        public void RedanceAndFirstRoundShiftTheLaterRounds()
        {
            // A type 2 round is "Redance" in both languages and is left out of the numbering, so
            // the round after it is "2. Round", not "3. Round".
            var redance = Rounds(1, 2, 1, 4);
            Assert.Equal(new[] { "1. Round", "Redance", "2. Round", "Final" }, Names(redance, "en"));
            Assert.Equal(new[] { "1. Vorrunde", "Redance", "1. Zwischenrunde", "Finale" }, Names(redance, "de"));

            // Type 3 is numbered by position as "2. First Round" and doesn't advance the Round
            // count. In German it is the second Vorrunde, and the Zwischenrunde count still starts
            // at 1.
            var firstRound = Rounds(1, 3, 1);
            Assert.Equal(new[] { "1. Round", "2. First Round", "2. Round" }, Names(firstRound, "en"));
            Assert.Equal(new[] { "1. Vorrunde", "2. Vorrunde", "1. Zwischenrunde" }, Names(firstRound, "de"));
        }

        [Fact]
        public void FinalAsFirstRoundAndMissingParts()
        {
            // A final that is the only round is still "Final". Without a competition, a type gives
            // " - " and without a type, a competition gives "". A Name that is set is returned as
            // it stands.
            Assert.Equal("Final", Names(Rounds(4), "en")[0]);
            Assert.Equal(" - ", new Round { RoundType = new RoundType() }.Name);
            Assert.Equal("", new Round { Competition = new Competition() }.Name);
            Assert.Equal("Semi", new Round { Name = "Semi" }.Name);
        }

        [Fact]
        public void WdsfAndEjudgeNames()
        {
            var rounds = Rounds(1, 2, 1, 4);
            // WdsfName gives R to the round flagged as a redance and F to the final, and numbers
            // the others without the redance. With no flag and no type, the second round becomes
            // 2.
            rounds[1].IsRedanceRound = true;
            Assert.Equal(new[] { "1", "R", "2", "F" }, rounds.Select(r => r.WdsfName));
            Assert.Equal(new[] { "1", "2", "3" }, Rounds(1, 1, 1).Select(r => r.WdsfName));
            // EjudgeName joins the competition and round ids with "_##_", and gives "unknown" when
            // there is no competition.
            Assert.Equal("12_##_40", rounds[0].EjudgeName);
            rounds[1].IsRedanceRound = false;
            rounds[1].RoundType = null;
            Assert.Equal(new[] { "1", "2", "3", "F" }, rounds.Select(r => r.WdsfName));
            Assert.Equal("unknown", new Round().EjudgeName);
        }
    }
}
