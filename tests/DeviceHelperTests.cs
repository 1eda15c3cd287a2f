/*
 * Gives DeviceHelper.UpdateDeviceState semicolon-separated status lines and checks the state,
 * battery level and charging flag it sets on a Device. The first field becomes BatteryLevel, the
 * next two pick the state, and the last field decides IsCharging.
 */
using DataModel.Models;
using mobileControl.Model;
using MobileControlLib.Helper;
using Xunit;

namespace Tests
{
    public class DeviceHelperTests
    {
        [Theory]
        [InlineData("0;0", DeviceStates.MarkingActive)]
        [InlineData("0;1", DeviceStates.MarkingSuspended)]
        [InlineData("0;2", DeviceStates.MarkingCanceled)]
        [InlineData("0;3", DeviceStates.MarkingCompleted)]
        [InlineData("1;0", DeviceStates.Logging)]
        [InlineData("1;1", DeviceStates.Logging)]
        [InlineData("1;2", DeviceStates.MarkingComleted)]
        [InlineData("1;8", DeviceStates.Offline)]
        [InlineData("2;0", DeviceStates.NoMarking)]
        [InlineData("2;1", DeviceStates.MarkingAvailable)]
        [InlineData("2;2", DeviceStates.MarkingNotAvailible)]
        [InlineData("2;8", DeviceStates.Offline)]
        [InlineData("4;7", DeviceStates.Info)]
        [InlineData("5;7", DeviceStates.MarkingPreview)]
        [InlineData("3;0", DeviceStates.Signature)]
        [InlineData("0;9", DeviceStates.Signature)]
        public void StateCodesMapToDeviceStates(string codes, DeviceStates state)
        {
            // The pairs 3;0 and 0;9 expect Signature, which is also the state the device starts
            // in.
            var device = new Device { DeviceState = DeviceStates.Signature };
            DeviceHelper.UpdateDeviceState(device, "40;" + codes + ";1;1;0;battery");
            Assert.Equal(state, device.DeviceState);
            Assert.Equal(40, device.BatteryLevel);
        }

        [Fact]
        public void AnyPowerButBatteryIsCharging()
        {
            var device = new Device();
            // The same device is charging after a line ending in "fast" and stops charging after
            // one ending in "battery".
            DeviceHelper.UpdateDeviceState(device, "40;0;0;1;1;0;fast");
            Assert.True(device.IsCharging);
            DeviceHelper.UpdateDeviceState(device, "40;0;0;1;1;0;battery");
            Assert.False(device.IsCharging);
        }
    }
}
