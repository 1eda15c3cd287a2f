/*
 * Checks the error bookkeeping on Official and the comma-joined license column of
 * DtvLicenseHolder.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Models;
using Xunit;

namespace Tests
{
    public class ValidationTests
    {
        [Fact]
        public void AddModelErrorKeepsOneMessagePerPropertyUntilValidate()
        {
            var official = new Official();
            var raised = new List<string>();
            // This records every change notification, to show that each AddModelError raises
            // HasErrors once, even when it replaces a message.
            official.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            Assert.False(official.HasErrors);
            Assert.Null(official.GetErrors("Sign"));

            official.AddModelError("Sign", "first");
            official.AddModelError("Sign", "second");
            Assert.True(official.HasErrors);
            // The second message replaces the first. A null property name yields null rather than
            // all errors, and Validate then clears the added error.
            Assert.Equal(new[] { "second" }, official.GetErrors("Sign").Cast<string>());
            Assert.Null(official.GetErrors(null));
            Assert.Equal(new[] { "HasErrors", "HasErrors" }, raised);

            official.Validate();
            Assert.False(official.HasErrors);
            Assert.Null(official.GetErrors("Sign"));
        }

        [Fact]
        public void LicensesAreOneCommaJoinedColumn()
        {
            // Licenses splits LicensesAsString at commas, and setting Licenses joins the values
            // back without spaces. A new holder has an empty list, not null.
            var holder = new DtvLicenseHolder { LicensesAsString = "A,B" };
            Assert.Equal(new[] { "A", "B" }, holder.Licenses);
            holder.Licenses = new[] { "C", "D", "E" };
            Assert.Equal("C,D,E", holder.LicensesAsString);
            Assert.Empty(new DtvLicenseHolder().Licenses);
        }
    }
}
