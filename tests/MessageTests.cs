/*
 * Passes TMQeJSMsg objects to MessageHelper.EjudgeMessageFactory and checks which EjudgeMessage
 * type each target id yields and how MsgData fills it, and also tests TpsHelper.TPSSplitter. Parse
 * fixes DoCmd and Sender, which reappear on the message as RoundCode and Sender.
 */
using com.obvevo.XD_Server;
using mobileControl.Helper;
using MobileControlLib.EjudgeMessages;
using MobileControlLib.Helper;
using Xunit;

namespace Tests
{
    public class MessageTests
    {
        private static EjudgeMessage Parse(int targetId, string data)
        {
            return MessageHelper.EjudgeMessageFactory(new TMQeJSMsg { TargetId = targetId, DoCmd = "12_##_40", Sender = "eJS130", MsgData = data });
        }

        [Fact]
        public void TpsSplitterKeepsQuotedPartsWhole()
        {
            // Quotes keep a field's semicolons and are dropped from the result. An empty field
            // between two semicolons is kept, and "" yields one empty field.
            Assert.Equal(new[] { "1", "a;b;", "", "c" }, TpsHelper.TPSSplitter("1;\"a;b;\";;c"));
            Assert.Equal(new[] { "" }, TpsHelper.TPSSplitter(""));
        }

        [Fact]
        public void DeviceStateMessage()
        {
            // Target 1 gives a DeviceStateMessage whose fourth, fifth and sixth fields become
            // DanceIndex, Heat and Marks.
            var message = Assert.IsType<DeviceStateMessage>(Parse(1, "85;0;0;3;2;17;battery"));
            Assert.Equal("12_##_40", message.RoundCode);
            Assert.Equal("eJS130", message.Sender);
            Assert.Equal(3, message.DanceIndex);
            Assert.Equal(2, message.Heat);
            Assert.Equal(17, message.Marks);
        }

        [Theory]
        [InlineData(11)]
        [InlineData(21)]
        public void MarkMessage(int targetId)
        {
            // Targets 11 and 21 both parse "number;dance index;mark", keeping the mark as text.
            var message = Assert.IsType<MarkMessage>(Parse(targetId, "101;2;X"));
            Assert.Equal(101, message.Number);
            Assert.Equal(2, message.DanceIndex);
            Assert.Equal("X", message.Mark);
        }

        [Theory]
        [InlineData(12)]
        [InlineData(22)]
        public void CompleteMarkingMessage(int targetId)
        {
            // After the leading field, each pair of an index and a quoted couple list fills Marks
            // under that index.
            var message = Assert.IsType<CompleteMarkingMessage>(Parse(targetId, "2;1;\"101;102\";2;\"103\""));
            Assert.Equal(new[] { "101", "102" }, message.Marks[1]);
            Assert.Equal(new[] { "103" }, message.Marks[2]);
        }

        [Fact]
        public void SignatureMessageSkipsShortStrokes()
        {
            // The first three fields are skipped, and each quoted stroke of four numbers becomes a
            // tuple. The two-number stroke is dropped, so Coordinates[1] is the third stroke.
            var message = Assert.IsType<SignatureMessage>(Parse(31, "a;b;c;\"1;2;3;4\";\"5;6\";\"7;8;9;10\""));
            Assert.Equal(2, message.Coordinates.Count);
            Assert.Equal(System.Tuple.Create(7.0, 8.0, 9.0, 10.0), message.Coordinates[1]);

            // Under de-DE the decimal separator is a comma, so reading "1.5" as 1.5 shows the
            // coordinates don't follow the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            message = Assert.IsType<SignatureMessage>(Parse(31, "a;b;c;\"1.5;2;3;4.25\""));
            Assert.Equal(System.Tuple.Create(1.5, 2.0, 3.0, 4.25), message.Coordinates[0]);
        }

        [Fact]
        public void OtherTargetsAreNotParsed()
        {
            // Target 111, which the handler sends, yields null rather than a message.
            Assert.Null(Parse(111, ""));
        }
    }
}
