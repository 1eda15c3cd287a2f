/*
 * Checks the English display texts of Participant, Couple, Official and Qualified; the constructor
 * sets that language before each test. NewEntry builds a couple numbered 12 with one-letter names,
 * so the order of number and names in each joined text can be read off.
 */
using System.Globalization;
using DataModel.Models;
using Scrutinus.Localization;
using Xunit;

namespace Tests
{
    public class EntryTextTests
    {
        public EntryTextTests()
        {
            LocalizationService.ApplicationLanguage = new CultureInfo("en");
        }

        private static Participant NewEntry()
        {
            return new Participant
            {
                Number = 12,
                Couple = new Couple { FirstMan = "A", LastMan = "B", FirstWoman = "C", LastWoman = "D" }
            };
        }

        [Fact]
        public void PlaceShowsTheRangeOrFallsBackToTheLocalizedState()
        {
            // With no places set, both place texts fall back to the localized state, which is
            // Dancing for a new entry.
            var entry = NewEntry();
            Assert.Equal("Dancing", entry.Place);
            Assert.Equal("Dancing", entry.PlaceOwnCompetition);

            // A range prints as "3.-5." without spaces, and equal ends collapse to a single "2.".
            // PlaceNumberAndName joins the range, ") " and the text from NiceNameWithNumber.
            entry.PlaceFrom = 3;
            entry.PlaceTo = 5;
            entry.PlaceFromOwnCompetition = 2;
            entry.PlaceToOwnCompetition = 2;
            Assert.Equal("3.-5.", entry.Place);
            Assert.Equal("2.", entry.PlaceOwnCompetition);
            Assert.Equal("3.-5.) 12 - A B / C D", entry.PlaceNumberAndName);
            Assert.Equal("12 - A B / C D", entry.NiceNameWithNumber);
        }

        /// <summary>
        /// DroppedOut reads "Placed", and a value outside the enum gives "Unknown state" instead of
        /// failing.
        /// </summary>
        [Theory]
        [InlineData(CoupleState.Dancing, "Dancing")]
        [InlineData(CoupleState.Missing, "Missing")]
        [InlineData(CoupleState.Excused, "Excused")]
        [InlineData(CoupleState.DroppedOut, "Placed")]
        [InlineData(CoupleState.Disqualified, "Disqualified")]
        [InlineData((CoupleState)99, "Unknown state")]
        public void StateStringIsLocalized(CoupleState state, string text)
        {
            Assert.Equal(text, new Participant { State = state }.StateString);
        }

        [Fact]
        public void StarStringPrefersStarsOverTheRegistrationFlag()
        {
            // Star wins even when a flag is set, giving one asterisk per star. With neither a star
            // nor a flag the text is "".
            Assert.Equal("*", new Participant { Star = 1, RegistrationFlag = RegistrationFlag.Winner }.StarString);
            Assert.Equal("**", new Participant { Star = 2 }.StarString);
            Assert.Equal("Winner", new Participant { RegistrationFlag = RegistrationFlag.Winner }.StarString);
            Assert.Equal("Climb-up", new Participant { RegistrationFlag = RegistrationFlag.ClimbUp }.StarString);
            Assert.Equal("", new Participant().StarString);
        }

        [Fact]
        public void ApiStatusStringDefersToTheCoupleWhileUnknown()
        {
            // Without a couple the text is "". While the entry's own status is unset, the couple's
            // status shows, as the raw name "ManNotFound". The entry's own WomanNotFound is
            // localized, and WrongAgeGroup falls back to "Unknown Status".
            Assert.Equal("", new Participant().ApiStatusString);
            var entry = NewEntry();
            Assert.Equal("Unknown", entry.ApiStatusString);
            entry.Couple.WdsfApiStatus = ApiStatus.ManNotFound;
            Assert.Equal("ManNotFound", entry.ApiStatusString);
            entry.WdsfApiStatus = ApiStatus.WomanNotFound;
            Assert.Equal("Woman not found", entry.ApiStatusString);
            entry.WdsfApiStatus = ApiStatus.WrongAgeGroup;
            Assert.Equal("Unknown Status", entry.ApiStatusString);
        }

        [Fact]
        public void StartbuchIsMatchedBySectionId()
        {
            // Startbuch stays null until the entry has a competition. It then picks the book whose
            // section Id matches the competition's section, which here is not the first book.
            var entry = NewEntry();
            var book = new Startbuch { Section = new Section { Id = 2 } };
            entry.Couple.Startbooks.Add(new Startbuch { Section = new Section { Id = 1 } });
            entry.Couple.Startbooks.Add(book);
            Assert.Null(entry.Startbuch);

            entry.Competition = new Competition { Section = new Section { Id = 2 } };
            Assert.Same(book, entry.Startbuch);
        }

        [Fact]
        public void CoupleNiceNameFollowsItsKind()
        {
            // A team shows only the first man's first name. Setting IsSingle as well gives the
            // man's full name, so IsSingle wins when both are set.
            var couple = new Couple { FirstMan = "A", LastMan = "B", FirstWoman = "C", LastWoman = "D" };
            Assert.Equal("A B / C D", couple.NiceName);
            couple.IsTeam = true;
            Assert.Equal("A", couple.NiceName);
            couple.IsSingle = true;
            Assert.Equal("A B", couple.NiceName);
        }

        [Fact]
        public void OfficialTexts()
        {
            // RolesAsString sorts the short names, putting C before J, and joins them with ", ".
            var official = new Official { Firstname = "Anna", Lastname = "Berg" };
            Assert.Equal("Anna Berg", official.NiceName);
            Assert.Equal("", official.RolesAsString);
            official.Roles.Add(new Role { RoleShort = "J" });
            official.Roles.Add(new Role { RoleShort = "C" });
            Assert.Equal("C, J", official.RolesAsString);

            // Unknown and OK are localized, but ManNotFound falls back to "Unknown Status" here,
            // while Participant shows it.
            Assert.Equal("Unknown", official.ApiStatusText);
            official.WdsfApiStatus = ApiStatus.OK;
            Assert.Equal("OK", official.ApiStatusText);
            official.WdsfApiStatus = ApiStatus.ManNotFound;
            Assert.Equal("Unknown Status", official.ApiStatusText);
        }

        [Fact]
        public void QualifiedPlaceShowsTheRange()
        {
            // Qualified.Place puts spaces around the dash, unlike Participant.Place.
            Assert.Equal("3.", new Qualified { PlaceFrom = 3, PlaceTo = 3 }.Place);
            Assert.Equal("3. - 5.", new Qualified { PlaceFrom = 3, PlaceTo = 5 }.Place);
        }
    }
}
