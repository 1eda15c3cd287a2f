/*
 * Checks the texts Competition derives from its parts and lists, and how values that are set
 * directly override them. Each test builds its own objects, and NewCompetition gives every part a
 * one-letter name, so each part's place in a joined string can be read off the expected value.
 */
using System.Linq;
using DataModel.Models;
using Xunit;

namespace Tests
{
    public class CompetitionTextTests
    {
        /// <summary>
        /// Passing "-" as the class short name drops the class from the title, as the third
        /// assertion shows.
        /// </summary>
        private static Competition NewCompetition(string classShortName = "C")
        {
            return new Competition
            {
                CompetitionType = new CompetitionType { TypeString = "T" },
                AgeGroup = new AgeGroup { AgeGroupName = "A", ShortName = "a" },
                Class = new Class { ClassShortName = classShortName },
                Section = new Section { SectionName = "S", ShortName = "s" }
            };
        }

        [Fact]
        public void TitleIsBuiltFromItsPartsUnlessSet()
        {
            // Title joins the type, the age group name, the class short name and the section name
            // with spaces. ShortName adds the age group and section short names after a slash, and
            // it still adds them once Title is set.
            var competition = NewCompetition();
            Assert.Equal("T A C S", competition.Title);
            Assert.Equal("T A C S / a s", competition.ShortName);
            Assert.Equal("T A S", NewCompetition("-").Title);

            competition.Title = "Open";
            Assert.Equal("Open / a s", competition.ShortName);
            Assert.Equal("Open", competition.TitleAndRound);
            // TitleAndRound gets " / " and the round name only once CurrentRound is set.
            competition.CurrentRound = new Round { Name = "Final" };
            Assert.Equal("Open / Final", competition.TitleAndRound);
        }

        [Fact]
        public void StartGroupPrefersCombinedAgeGroupThenCombinedClass()
        {
            // A combined class alone goes after a slash. A combined age group takes its place,
            // giving "a / b C" and dropping the combined class. A bare Competition yields ""
            // rather than throwing.
            var competition = NewCompetition();
            Assert.Equal("a C", competition.StartGroup);
            competition.CombinedClass = new Class { ClassShortName = "B" };
            Assert.Equal("a C / B", competition.StartGroup);
            competition.CombinedAgeGroup = new AgeGroup { ShortName = "b" };
            Assert.Equal("a / b C", competition.StartGroup);
            Assert.Equal("", new Competition().StartGroup);
        }

        [Fact]
        public void StatisticCountsRegisteredAndDancingCouples()
        {
            // With no stored counts, Statistic counts all participants, then those not Missing: 3
            // and 2. A replaced collection is picked up, and once both counts are set they are
            // shown instead.
            var competition = new Competition();
            competition.Participants.Add(new Participant());
            competition.Participants.Add(new Participant());
            competition.Participants.Add(new Participant { State = CoupleState.Missing });
            Assert.Equal("3 / 2", competition.Statistic);
            competition.Participants = new[] { new Participant() };
            Assert.Equal("1 / 1", competition.Statistic);

            competition.NumberCouplesRegistered = 12;
            competition.NumberParticipantsDancing = 10;
            Assert.Equal("12 / 10", competition.Statistic);
        }

        [Fact]
        public void GetJudgesTakesRoleOneOrderedBySign()
        {
            // Only officials whose role has Id 1 count, so role 2 and a missing role are skipped.
            // A comes before B even though it was added later.
            var judge = new Role { Id = 1 };
            var competition = new Competition();
            competition.Officials.Add(new OfficialInCompetition { Role = judge, Official = new Official { Sign = "B" } });
            competition.Officials.Add(new OfficialInCompetition { Role = new Role { Id = 2 }, Official = new Official { Sign = "C" } });
            competition.Officials.Add(new OfficialInCompetition { Official = new Official { Sign = "D" } });
            competition.Officials.Add(new OfficialInCompetition { Role = judge, Official = new Official { Sign = "A" } });

            Assert.Equal(new[] { "A", "B" }, competition.GetJudges().Select(j => j.Sign));
        }
    }
}
