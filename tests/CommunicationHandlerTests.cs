/*
 * Drives ScrutinusCommunicationHandler's send methods against a final round that is rebuilt for
 * each test, and reads back the commands they queue. The static constructor points MessageQueue's
 * root variable at a new temp folder, so each queued message lands as a zero-padded, numbered XML
 * file under Queue. Name order is therefore send order. All tests share that folder, so Sent
 * counts the files already there, runs the sends, and deserializes only the files added after that
 * count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Xml.Serialization;
using com.obvevo.XD_Server;
using DataModel.Models;
using mobileControl.Helper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The commands as the message queue stand-in's folder holds them.
    /// </summary>
    public class CommunicationHandlerTests
    {
        /// <summary>
        /// This is the whole MsgData expected for the first judge. The dances are added tango
        /// first, yet Slow Waltz comes first here, and the couples are added as 102 then 101 but
        /// are listed "101;102". Each quoted list keeps its inner semicolons within one field.
        /// </summary>
        private const string FinalData = "2;1;0;Open;Adu;Final;3;3;1;A;Anna;Berg;TSC;0;2;SW;Slow Waltz;Slow Waltz;1;\"101;102\";TG;Tango;Tango;1;\"101;102\"";

        /// <summary>
        /// MessageQueue keeps only the part of a queue path after its last backslash, so a queue
        /// path ending in TPS.eJudge.out writes into this folder.
        /// </summary>
        private static readonly string Queue;

        private readonly Round round;
        private readonly Official judge;
        private readonly Dance waltz;
        private readonly Dance tango;

        /// <summary>
        /// MessageQueue reads the variable in its constructor, so the variable has to be set before
        /// the handler opens a queue. The GUID keeps this run's files apart from those of earlier
        /// runs.
        /// </summary>
        static CommunicationHandlerTests()
        {
            var root = Path.Combine(Path.GetTempPath(), "queue-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(MessageQueue.RootVariable, root);
            Queue = Path.Combine(root, "TPS.eJudge.out");
        }

        /// <summary>
        /// A final with two dances, couples 102 and 101, and two judges, the second without a device.
        /// </summary>
        public CommunicationHandlerTests()
        {
            // Competition id 12 and round id 40 become the DoCmd "12_##_40" that every queued
            // command carries.
            var competition = new Competition { Id = 12, Title = "Open", AgeGroup = new AgeGroup { ShortName = "Adu" } };
            round = new Round { Id = 40, Name = "Final", MarksFrom = 3, RoundType = new RoundType { Id = 4, IsFinal = true }, Competition = competition };
            judge = new Official { Id = 1, Sign = "A", Firstname = "Anna", Lastname = "Berg", Club = "TSC", DefaultLanguage = 1 };
            var second = new Official { Id = 2, Sign = "B", Firstname = "Bernd", Lastname = "Kurz", Club = "TC", DefaultLanguage = 0 };
            // Messages go out in this list's order. The first message's Receiver is eJS130, and
            // the second judge, whose DeviceId is empty, still gets a message, with an empty
            // Receiver.
            round.EjudgeData = new List<EjudgeData>
            {
                new EjudgeData { Judge = judge, Round = round, DeviceId = "eJS130" },
                new EjudgeData { Judge = second, Round = round, DeviceId = "" }
            };
            waltz = new Dance { Id = 1, DanceName = "Slow Waltz", ShortName = "SW" };
            tango = new Dance { Id = 2, DanceName = "Tango", ShortName = "TG" };
            // Tango goes in first with SortOrder 2, but the expected data lists Slow Waltz first,
            // so the dances are sent in SortOrder order, not insertion order.
            round.DancesInRound.Add(new DanceInRound { SortOrder = 2, Dance = tango });
            round.DancesInRound.Add(new DanceInRound { SortOrder = 1, Dance = waltz });
            foreach (var number in new[] { 102, 101 })
            {
                round.Qualifieds.Add(new Qualified { Participant = new Participant { Id = number, Number = number }, Round = round });
            }
        }

        /// <summary>
        /// Single throws if the number is missing or appears twice, so a test that adds a couple
        /// needs a new number.
        /// </summary>
        private Participant Couple(int number)
        {
            return round.Qualifieds.Single(q => q.Participant.Number == number).Participant;
        }

        /// <summary>
        /// Directory.GetFiles throws when the folder is missing. MessageQueue.Send creates the
        /// folder, so send must queue at least one message.
        /// </summary>
        private static List<TMQeJSMsg> Sent(Action send)
        {
            var before = Directory.Exists(Queue) ? Directory.GetFiles(Queue).Length : 0;
            send();
            var serializer = new XmlSerializer(typeof(TMQeJSMsg));
            return Directory.GetFiles(Queue).OrderBy(f => f).Skip(before).Select(f =>
            {
                using (var stream = File.OpenRead(f))
                {
                    return (TMQeJSMsg)serializer.Deserialize(stream);
                }
            }).ToList();
        }

        [Fact]
        public void SendDataQueuesEachJudgesFinalData()
        {
            // Both judges get target 111 in list order. Only the start of the second judge's data
            // is checked, where the sign, names and club are B, Bernd Kurz and TC.
            var sent = Sent(() => ScrutinusCommunicationHandler.SendData(round));

            Assert.Equal(new[] { 111, 111 }, sent.Select(m => m.TargetId));
            Assert.Equal(new[] { "eJS130", "" }, sent.Select(m => m.Receiver));
            Assert.All(sent, m => Assert.Equal("12_##_40", m.DoCmd));
            Assert.All(sent, m => Assert.Equal("mTPS", m.Sender));
            Assert.Equal(FinalData, sent[0].MsgData);
            Assert.StartsWith("2;0;0;Open;Adu;Final;3;3;1;B;Bernd;Kurz;TC;0;2;", sent[1].MsgData);
        }

        [Fact]
        public void SendDataFollowsAJudgesDataWithItsMarks()
        {
            // Adding one Places mark puts a 112 marks message to eJS130 straight after that
            // judge's 111. The second judge has no marks and gets only its 111. In the marks
            // string, 101 shows place 2 for the waltz and a space for the tango; 102 has a space
            // for each dance.
            round.MarksInputType = MarkingTypes.Places;
            round.Markings.Add(new Marking(Couple(101), round, waltz, judge) { Mark = 2 });

            var sent = Sent(() => ScrutinusCommunicationHandler.SendData(round));

            Assert.Equal(new[] { 111, 112, 111 }, sent.Select(m => m.TargetId));
            Assert.Equal("eJS130", sent[1].Receiver);
            Assert.Equal("2;101;\"2; ;\";102;\" ; ;\";", sent[1].MsgData);
        }

        [Fact]
        public void SymbolMarksAreCrossesAndHelpMarks()
        {
            // Couple 103 is added without a round, and the leading count becomes 3, one per
            // couple. Mark 1 shows as X, and HelpCodes 1, 2 and 3 show as 1, 2 and L. A marking
            // with neither value gives an empty entry, while a dance with no marking gives a
            // space.
            round.Qualifieds.Add(new Qualified { Participant = new Participant { Id = 103, Number = 103 } });
            round.Markings.Add(new Marking(Couple(101), round, waltz, judge) { Mark = 1 });
            round.Markings.Add(new Marking(Couple(101), round, tango, judge) { HelpCode = 3 });
            round.Markings.Add(new Marking(Couple(102), round, waltz, judge) { HelpCode = 1 });
            round.Markings.Add(new Marking(Couple(102), round, tango, judge) { HelpCode = 2 });
            round.Markings.Add(new Marking(Couple(103), round, waltz, judge));

            Assert.Equal("3;101;\"X;L;\";102;\"1;2;\";103;\"; ;\"", ScrutinusCommunicationHandler.GetMarksForJudge(round, judge));
        }

        [Fact]
        public void CoupleCommandsRunFromTheGivenDanceOn()
        {
            // Each command queues two messages, so the even indexes pick one message from each
            // pair. AddCouple(round, "105", 1, 3) repeats its last value for every dance from
            // dance 1 on, giving "105;1;3;2;3". MoveCouple and RemoveCouple pass their arguments
            // through.
            var sent = Sent(() =>
            {
                ScrutinusCommunicationHandler.AddCouple(round, "105", 1, 3);
                ScrutinusCommunicationHandler.MoveCouple(round, "105", 2, 1);
                ScrutinusCommunicationHandler.RemoveCouple(round, "105", 2);
            });

            Assert.Equal(new[] { 220, 220, 200, 200, 210, 210 }, sent.Select(m => m.TargetId));
            Assert.Equal(new[] { "105;1;3;2;3", "105;2;1", "105;2" }, sent.Where((m, i) => i % 2 == 0).Select(m => m.MsgData));
        }

        [Fact]
        public void SaveCommandDependsOnTheRoundType()
        {
            // The same round sends two messages with target 113 while its type is final, and two
            // with 103 once IsFinal is cleared.
            Assert.Equal(new[] { 113, 113 }, Sent(() => ScrutinusCommunicationHandler.SendSaveCmd(round)).Select(m => m.TargetId));
            round.RoundType.IsFinal = false;
            Assert.Equal(new[] { 103, 103 }, Sent(() => ScrutinusCommunicationHandler.SendSaveCmd(round)).Select(m => m.TargetId));
        }

        [Fact]
        public void DeviceCommands()
        {
            // ClearDevices queues a single message, to eJS130, while each of the other three calls
            // queues two. MoveJudges(round, 2, 1) carries "2;1", and SendConfig resends FinalData
            // under target 131.
            var sent = Sent(() =>
            {
                ScrutinusCommunicationHandler.ClearDevices(round);
                ScrutinusCommunicationHandler.SendStart(round);
                ScrutinusCommunicationHandler.MoveJudges(round, 2, 1);
                ScrutinusCommunicationHandler.SendConfig(round);
            });

            Assert.Equal(new[] { 122, 121, 121, 300, 300, 131, 131 }, sent.Select(m => m.TargetId));
            Assert.Equal("eJS130", sent[0].Receiver);
            Assert.Equal("2;1", sent[3].MsgData);
            Assert.Equal(FinalData, sent[5].MsgData);
        }
    }
}
