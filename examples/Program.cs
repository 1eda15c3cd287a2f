/*
 * Builds a two-round competition in memory, with no database, and prints what the DataModel and
 * MobileControlLib derive from it. The message queue root is first pointed at a new temp folder,
 * and after the final's data and start are sent that folder is read for queued message files,
 * which are deserialized and printed before the folder is deleted. The order matters: queue root
 * and language are set before any output or send, and the sends come before the folder is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Xml.Serialization;
using com.obvevo.XD_Server;
using DataModel.Models;
using mobileControl.Helper;
using MobileControlLib.EjudgeMessages;
using MobileControlLib.Helper;
using Scrutinus.Localization;

namespace Example
{
    /// <summary>
    /// Shows the DataModel and MobileControlLib at work on a competition built in memory: round names
    /// and entry texts, a device's state message, and a final sent to its judges' devices.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The Guid in "N" form gives 32 hex digits with no hyphens, so each run gets its own
            // folder and never reads another run's files.
            var queueRoot = Path.Combine(Path.GetTempPath(), "mobileControl-example-" + Guid.NewGuid().ToString("N"));
            // Set before anything is sent, so the TPS.eJudge.out folder read at the end lies under
            // this root.
            Environment.SetEnvironmentVariable(MessageQueue.RootVariable, queueRoot);
            // Round names and texts are resolved in ApplicationLanguage, so English is fixed
            // before the first line is printed.
            LocalizationService.ApplicationLanguage = new CultureInfo("en");

            var competition = new Competition
            {
                Id = 12,
                CompetitionType = new CompetitionType { TypeString = "WDSF Open" },
                AgeGroup = new AgeGroup { AgeGroupName = "Adult", ShortName = "Adu" },
                Class = new Class { ClassShortName = "S" },
                Section = new Section { SectionName = "Standard", ShortName = "STD" }
            };
            var firstRound = new Round { Id = 40, Number = 1, RoundType = new RoundType { Id = 1 }, Competition = competition };
            // Only the final has IsFinal set; the first round stays a preliminary round.
            var final = new Round { Id = 41, Number = 2, RoundType = new RoundType { Id = 4, IsFinal = true }, Competition = competition };
            competition.Rounds.Add(firstRound);
            competition.Rounds.Add(final);
            competition.CurrentRound = final;

            var judgeRole = new Role { Id = 1, RoleShort = "J" };
            var judges = new[]
            {
                new Official { Id = 1, Sign = "A", Firstname = "Anna", Lastname = "Berg", Club = "TSC Blau" },
                new Official { Id = 2, Sign = "B", Firstname = "Bernd", Lastname = "Kurz", Club = "TC Rot" }
            };
            // Both judges join the competition as officials with the role short "J".
            foreach (var judge in judges)
            {
                competition.Officials.Add(new OfficialInCompetition { Role = judgeRole, Official = judge, Competition = competition });
            }

            var waltz = new Dance { Id = 1, DanceName = "Slow Waltz", ShortName = "SW" };
            var tango = new Dance { Id = 2, DanceName = "Tango", ShortName = "TG" };
            final.DancesInRound.Add(new DanceInRound { SortOrder = 1, Dance = waltz, Round = final });
            final.DancesInRound.Add(new DanceInRound { SortOrder = 2, Dance = tango, Round = final });

            var entries = new List<Participant>();
            // Runs for 101, 102 and 103, so there are three entries; each is a participant of the
            // competition and qualified for the final.
            for (var number = 101; number <= 103; number++)
            {
                var entry = new Participant
                {
                    Id = number,
                    Number = number,
                    Competition = competition,
                    Couple = new Couple { FirstMan = "Man" + number, LastMan = "M", FirstWoman = "Woman" + number, LastWoman = "W" }
                };
                entries.Add(entry);
                competition.Participants.Add(entry);
                final.Qualifieds.Add(new Qualified { Participant = entry, Round = final });
            }

            // Each entry gets a different case for the printed lines: 101 placed first (from 1 to
            // 1), 102 Missing, 103 flagged Winner.
            entries[0].PlaceFrom = 1;
            entries[0].PlaceTo = 1;
            entries[1].State = CoupleState.Missing;
            entries[2].RegistrationFlag = RegistrationFlag.Winner;
            // Marks are places, so judge A gives couple 101 place 1 in the Slow Waltz.
            final.MarksInputType = MarkingTypes.Places;
            final.Markings.Add(new Marking(entries[0], final, waltz, judges[0]) { Mark = 1 });
            // Device ids follow the judge's index: 130 + 0 gives eJS130 for A, 130 + 1 gives
            // eJS131 for B.
            final.EjudgeData = judges.Select((j, i) => new EjudgeData { Judge = j, Round = final, DeviceId = "eJS" + (130 + i) }).ToList();

            Console.WriteLine("Competition:  " + competition.TitleAndRound);
            Console.WriteLine("Judges:       " + string.Join(", ", competition.GetJudges().Select(j => j.NiceName)));
            Console.WriteLine("Rounds:       " + string.Join(", ", competition.Rounds.Select(r => r.Name + " (" + r.ShortName + ", " + r.WdsfName + ")")));
            // Round names are shown in German once, then English is restored so the remaining
            // output stays English.
            LocalizationService.ApplicationLanguage = new CultureInfo("de");
            Console.WriteLine("Runden:       " + string.Join(", ", competition.Rounds.Select(r => r.Name)));
            LocalizationService.ApplicationLanguage = new CultureInfo("en");
            foreach (var entry in entries)
            {
                Console.WriteLine("Entry:        " + entry.PlaceNumberAndName + " " + entry.StarString);
            }

            var device = new Device { DeviceId = "eJS130" };
            var stateMessage = new TMQeJSMsg { TargetId = 1, Sender = "eJS130", DoCmd = final.EjudgeName, MsgData = "85;0;0;1;2;5;battery" };
            var parsed = (DeviceStateMessage)MessageHelper.EjudgeMessageFactory(stateMessage);
            // The same MsgData feeds both the factory and UpdateDeviceState, so the parsed fields
            // and the device's state come from one text.
            DeviceHelper.UpdateDeviceState(device, stateMessage.MsgData);
            Console.WriteLine($"Device state: {parsed.Sender} in {parsed.RoundCode}: dance {parsed.DanceIndex}, heat {parsed.Heat}, " +
                              $"{parsed.Marks} marks; battery {device.BatteryLevel}%, {device.DeviceStateString}");

            ScrutinusCommunicationHandler.SendData(final);
            ScrutinusCommunicationHandler.SendStart(final);

            var serializer = new XmlSerializer(typeof(TMQeJSMsg));
            // Files are read in name order.
            foreach (var file in Directory.GetFiles(Path.Combine(queueRoot, "TPS.eJudge.out")).OrderBy(f => f))
            {
                // Each file is closed before the folder is deleted below.
                using (var stream = File.OpenRead(file))
                {
                    var message = (TMQeJSMsg)serializer.Deserialize(stream);
                    Console.WriteLine($"Queued:       {message.TargetId} to {message.Receiver} for {message.DoCmd}: {message.MsgData}");
                }
            }

            // Recursive, so the queued files go with the folder.
            Directory.Delete(queueRoot, true);
        }
    }
}
