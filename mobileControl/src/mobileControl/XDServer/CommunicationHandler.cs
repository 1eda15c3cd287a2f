/*
 * Builds semicolon-separated command strings for the judges' devices and posts each one as a
 * TMQeJSMsg to a local private MSMQ queue. The public static methods choose a target id and build
 * the data, then send it either to one device or, through SendToJudges, to every judge of the
 * competition. All of them go through the lazily created single instance, whose SendMessage sends
 * under a lock. A failed send is only written to the console, so callers never learn that a
 * command was lost. The couple commands repeat their entry for each dance number from the given
 * dance up to the dance count.
 */
using System;
using System.Linq;
using System.Messaging;
using com.obvevo.XD_Server;
using mobileControl.Model;

namespace mobileControl.XDServer
{
    /// <summary>
    /// Commands to the judges' devices through the device server's message queue, as
    /// MobileControlLib's ScrutinusCommunicationHandler sends them: the same target ids and data,
    /// with the competition id as the round code.
    /// </summary>
    public class CommunicationHandler
    {
        private static CommunicationHandler instance;

        private readonly object lockObj;
        private readonly MessageQueue outQueue;

        private CommunicationHandler()
        {
            lockObj = new object();
            outQueue = new MessageQueue(".\\private$\\TPS.eJudge.out");
            // Messages are serialized as XML of TMQeJSMsg, so whatever reads the queue must
            // deserialize that same type.
            outQueue.Formatter = new XmlMessageFormatter(new[] { typeof(TMQeJSMsg) });
        }

        /// <summary>
        /// Created on first use. Every static method shares this one instance, with its queue and
        /// its lock.
        /// </summary>
        private static CommunicationHandler Instance
        {
            get { return instance ?? (instance = new CommunicationHandler()); }
        }

        /// <summary>
        /// Sends the judge's data to its device: as config (131) when config is set, else as a
        /// final's (111) or a preliminary round's (101) data.
        /// </summary>
        public static void SendData(Competition competition, Judge judge, bool config)
        {
            // Example: config false and Type 2 gives 111; Type 1 gives 101. Any Type other than 2
            // counts as a preliminary round, and config overrides both.
            var targetId = config ? 131 : competition.Type == 2 ? 111 : 101;
            Instance.SendMessage(judge.DeviceId, targetId, competition.Id, GetDataForJudge(competition, judge));
        }

        public static void SendConfig(Competition competition)
        {
            foreach (var judge in competition.Judges)
            {
                SendData(competition, judge, true);
            }
        }

        public static void SendStart(string deviceId, int competitionId)
        {
            Instance.SendMessage(deviceId, 121, competitionId, "");
        }

        public static void ClearDevice(string deviceId, int competitionId)
        {
            Instance.SendMessage(deviceId, 122, competitionId, "");
        }

        public static void MoveJudges(Competition competition, int dance, int heat)
        {
            foreach (var judge in competition.Judges)
            {
                MoveJudge(judge.DeviceId, competition.Id, dance, heat);
            }
        }

        public static void MoveJudge(string deviceId, int competitionId, int dance, int heat)
        {
            // Example: dance 2, heat 3 gives "2;3".
            Instance.SendMessage(deviceId, 300, competitionId, string.Format("{0};{1}", dance, heat));
        }

        public static void AddCouple(Competition competition, string number, int dance, int heat)
        {
            AddOrMoveCouple(competition, number, dance, heat, 220);
        }

        public static void MoveCouple(Competition competition, string number, int dance, int heat)
        {
            AddOrMoveCouple(competition, number, dance, heat, 200);
        }

        /// <summary>
        /// Removes the couple from the given dance on.
        /// </summary>
        public static void RemoveCouple(Competition competition, string number, int dance)
        {
            var data = number;
            // Dances are numbered from 1 up to Dances.Count inclusive. Example: number "17", dance
            // 3 and five dances give "17;3;4;5". A dance above the count leaves only the number.
            for (var i = dance; i <= competition.Dances.Count; i++)
            {
                data += string.Format(";{0}", i);
            }

            SendToJudges(competition, 210, data);
        }

        /// <summary>
        /// The judge's eJudge data, built from the competition as it now stands.
        /// </summary>
        public static string GetDataForJudge(Competition competition, Judge judge)
        {
            // The header has fifteen fields: the fourteenth is always 0 and the last is the dance
            // count. Four fields per dance follow it.
            var data = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13};{14}",
                competition.Type,
                judge.Language,
                judge.Flags,
                competition.Title,
                competition.AgeGroup,
                competition.RoundName,
                competition.MarksFrom,
                competition.MarksTo,
                competition.MarksStrict ? 1 : 0,
                judge.Sign,
                judge.Firstname,
                judge.Lastname,
                judge.Club,
                0,
                competition.Dances.Count);

            // HeatStrings is indexed by SortOrder - 1, so SortOrder must be 1-based and within
            // HeatStrings' range, or this line throws. Name is sent twice.
            foreach (var dance in competition.Dances.OrderBy(d => d.SortOrder))
            {
                data += string.Format(";{0};{1};{2};{3}", dance.ShortName, dance.Name, dance.Name, competition.HeatStrings[dance.SortOrder - 1]);
            }

            return data;
        }

        /// <summary>
        /// The marks of every couple in every dance; the program holds no marks, so each is blank.
        /// </summary>
        public static string GetMarksForJudge(Competition competition)
        {
            // Example: couples 5 and 12 with two dances give 2;5;" ; ;";12;" ; ;". That is one "
            // ;" per dance, quoted.
            var result = competition.Couples.Count.ToString();
            foreach (var couple in competition.Couples.OrderBy(c => c.Number))
            {
                result += ";" + couple.Number + ";\"" + string.Concat(competition.Dances.Select(d => " ;")) + "\"";
            }

            return result;
        }

        /// <summary>
        /// Adds or moves the couple into the heat from the given dance on.
        /// </summary>
        private static void AddOrMoveCouple(Competition competition, string number, int dance, int heat, int targetId)
        {
            var data = number;
            for (var i = dance; i <= competition.Dances.Count; i++)
            {
                // Example: number "17", dance 2, heat 4 and three dances give "17;2;4;3;4", with
                // the same heat repeated for each remaining dance.
                data += string.Format(";{0};{1}", i, heat);
            }

            SendToJudges(competition, targetId, data);
        }

        private static void SendToJudges(Competition competition, int targetId, string data)
        {
            foreach (var judge in competition.Judges)
            {
                Instance.SendMessage(judge.DeviceId, targetId, competition.Id, data);
            }
        }

        private void SendMessage(string receiver, int targetId, int competitionId, string msgData)
        {
            // DoCmd carries the competition id as text. The sender name is fixed, and ResponseId
            // is always 0.
            var message = new TMQeJSMsg
            {
                TimeStamp = DateTime.Now,
                DoCmd = competitionId.ToString(),
                MsgData = msgData,
                Receiver = receiver,
                ReceiverIP = "",
                ResponseId = 0,
                Sender = "mTPS",
                TargetId = targetId
            };

            try
            {
                // Static callers on different threads share one queue object, so sends are made
                // one at a time.
                lock (lockObj)
                {
                    outQueue.Send(message);
                }
            }
            catch (Exception ex)
            {
                // The message is dropped with no retry, and the caller continues as if it had been
                // sent.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
