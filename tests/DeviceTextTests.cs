/*
 * Checks Device and LocalizationService texts with English as the application language. The
 * constructor sets the language before every test, because the setting is process-wide and
 * RoundNameTests switches it.
 */
using System.Globalization;
using DataModel.Models;
using mobileControl.Model;
using Scrutinus.Localization;
using Xunit;

namespace Tests
{
    public class DeviceTextTests
    {
        public DeviceTextTests()
        {
            LocalizationService.ApplicationLanguage = new CultureInfo("en");
        }

        [Fact]
        public void DeviceStateStringFormatsMarkingElseNamesTheState()
        {
            // In these marking states the text is the dance, the heat and the mark count, with " -
            // " when there is no dance. A state that isn't one of these yields its localized name.
            var device = new Device { DeviceState = DeviceStates.MarkingFinal, Heat = 2, Marks = 5 };
            Assert.Equal(" - , heat 2, 5 marks", device.DeviceStateString);
            device.Dance = new Dance { DanceName = "Tango" };
            device.DeviceState = DeviceStates.MarkingQualification;
            Assert.Equal("Tango, heat 2, 5 marks", device.DeviceStateString);
            device.DeviceState = DeviceStates.MarkingNotAvailible;
            Assert.Equal("Marking not available", device.DeviceStateString);
        }

        [Fact]
        public void EveryDeviceStateHasItsText()
        {
            // Every enum value must resolve under "DeviceStates_" plus its name, so a new state
            // needs a text. The state name serves as the failure message.
            foreach (DeviceStates state in System.Enum.GetValues(typeof(DeviceStates)))
            {
                Assert.False(string.IsNullOrEmpty(LocalizationService.Resolve("DataModel:Text:DeviceStates_" + state)), state.ToString());
            }
        }

        [Fact]
        public void ResolveByKeyReadsTheNamedResourceFile()
        {
            // The middle part of the key names the resource file and the last part names the
            // entry. An unknown entry gives null, while an unknown file throws
            // InvalidOperationException.
            Assert.Equal("Excused", LocalizationService.Resolve("DataModel:Text:Excused"));
            Assert.Null(LocalizationService.Resolve("DataModel:Text:NoSuchKey"));
            Assert.Throws<System.InvalidOperationException>(() => LocalizationService.Resolve("DataModel:NoSuchFile:Excused"));
        }
    }
}
