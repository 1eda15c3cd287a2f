/*
 * Builds text commands for the judges' devices and puts them on a local private message queue as
 * TMQeJSMsg objects. Each public static method formats a payload for a round, a judge or a device.
 * It passes the payload, a target id and the round's EjudgeName as DoCmd to SendMessage on one
 * lazily created instance. SendData sends the round setup from GetDataForJudge and, if the judge
 * already has markings, the marks from GetMarksForJudge with the next target id. Payloads separate
 * fields with ';' and quote nested lists, the format TpsHelper.TPSSplitter reads back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Messaging;
using com.obvevo.XD_Server;
using DataModel;
using DataModel.ModelHelper;
using DataModel.Models;

namespace mobileControl.Helper
{
    public class ScrutinusCommunicationHandler
    {
        static ScrutinusCommunicationHandler _instance = null;

        /// <summary>
        /// Serializes sends on the queue between concurrent callers.
        /// </summary>
        readonly Object _lockObj;
        readonly MessageQueue _outQueue;

        private ScrutinusCommunicationHandler()
        {
            _lockObj = new object();
            _outQueue = new MessageQueue(".\\private$\\TPS.eJudge.out");
            // The formatter registers TMQeJSMsg so messages are written as XML of that type.
            _outQueue.Formatter = new XmlMessageFormatter(new Type[] { typeof(TMQeJSMsg) });
        }


        static ScrutinusCommunicationHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScrutinusCommunicationHandler();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Unlike ClearDevices, this does not skip records whose DeviceId is empty.
        /// </summary>
        public static void SendData(Round round)
        {
            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                SendData(round, ejudge);
            }
        }

        public static void SendData(Round round, EjudgeData ejudgeData)
        {
            // Finals use target 111 and other rounds 101; any marks follow with 112 or 102.
            SendData(round, ejudgeData, round.RoundType.IsFinal ? 111 : 101);
        }

        public static void SendData(Round round, EjudgeData ejudgeData, int targetId)
        {
            string data = GetDataForJudge(round, ejudgeData);
            Instance.SendMessage(ejudgeData.DeviceId, targetId, round.EjudgeName, data);

            // send marks
            var markingExists = round.Markings.Any(m => m.Judge.Id == ejudgeData.Judge.Id);
            // Marks are sent only when the round holds at least one marking by this judge, and the
            // mark string gets a trailing ';'.
            if (markingExists)
            {
                data = GetMarksForJudge(round, ejudgeData.Judge);
                data += ";";
                Instance.SendMessage(ejudgeData.DeviceId, targetId + 1, round.EjudgeName, data);
            }

        }

        /// <summary>
        /// Builds the couple count, then for each couple, ordered by start number, its number and a
        /// quoted list with one mark per dance in SortOrder. Symbol rounds write X for Mark 1;
        /// otherwise they write 1, 2 or L for HelpCode 1 to 3 and nothing for other codes. Other
        /// rounds write the number, and a missing marking writes a space. Example: couples 5 and 9
        /// over two dances, with only one marking (an X for couple 5 in the first dance), gives
        /// 2;5;"X; ;";9;" ; ;".
        /// </summary>
        public static string GetMarksForJudge(Round round, Official judge)
        {
            var result = round.Qualifieds.Count.ToString();
            foreach (Qualified couple in round.Qualifieds.OrderBy(c => c.Participant.Number))
            {
                result += ";" + couple.Participant.Number + ";\"";
                foreach (DanceInRound dance in round.DancesInRound.OrderBy(d => d.SortOrder))
                {
                    // SingleOrDefault throws if two markings match the same couple, judge, dance
                    // and round.
                    Marking mark = round.Markings.SingleOrDefault(j => j.Participant.Id == couple.Participant.Id &&
                                                               j.Judge.Id == judge.Id &&
                                                               j.Dance.Id == dance.Dance.Id &&
                                                               j.Round.Id == round.Id);
                    if (mark != null)
                    {
                        if (round.MarksInputType == MarkingTypes.Symbols)
                        {
                            if (mark.Mark == 1)
                            {
                                result += "X";
                            }
                            else
                            {
                                switch (mark.HelpCode)
                                {
                                    case 1:
                                        result += "1";
                                        break;
                                    case 2:
                                        result += "2";
                                        break;
                                    case 3:
                                        result += "L";
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            result += "" + mark.Mark;
                        }
                    }
                    else
                    {
                        result += " ";
                    }
                    result += ";";
                }
                result += "\"";
            }
            return result;
        }

        /// <summary>
        /// Builds a header of fourteen fields, then the dance count, then for each dance its short
        /// name, its name twice and its couple list. Finals list every couple once per dance as
        /// 1;"5;9;12", a single heat. Other rounds list, per dance, the heat count and each heat in
        /// quotes, as in 2;"5;9;";"12;".
        /// </summary>
        public static string GetDataForJudge(Round round, EjudgeData eJudgeData)
        {
            int crossings = 0;

            // Null MarksFrom and MarksTo are sent as 0, and crossings is always 0.
            string data = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};{13}",
                round.RoundType.IsFinal ? 2 : 1, // 1 = preliminaries, 2 = final
                eJudgeData.Judge.DefaultLanguage,// User menu display language
                eJudgeData.Flags,
                round.Competition.Title,
                round.Competition.AgeGroup.ShortName, // shortcut of agegroup
                round.Name, // Round.Name (first, quarter-final, etc.)
                round.MarksFrom ?? 0,
                round.MarksTo ?? 0,
                "1",
                eJudgeData.Judge.Sign, // sign
                eJudgeData.Judge.Firstname,
                eJudgeData.Judge.Lastname,
                eJudgeData.Judge.Club,
                crossings);
            data += ";" + round.DancesInRound.Count;

            var coupleList = new List<string>();
            if (round.RoundType.IsFinal)
            {
                var s = "1;\"";
                foreach (var couple in round.Qualifieds.OrderBy(q => q.Participant.Number))
                {
                    s += couple.Participant.Number + ";";
                }
                s = s.Substring(0, s.Length - 1);
                s += "\"";
                foreach (var d in round.DancesInRound)
                {
                    coupleList.Add(s);
                }
            }
            else
            {
                // Heats are loaded by round id through a separate ScrutinusContext and keyed by
                // DanceInRound.
                var heats = HeatsHelper.GetHeats(new ScrutinusContext(), round.Id);
                foreach (var danceInRound in heats.Keys.OrderBy(d => d.SortOrder))
                {
                    string s = heats[danceInRound].Count.ToString();
                    foreach (var heat in heats[danceInRound])
                    {
                        s += ";\"";
                        s += string.Join(";", heat.Select(p => p.Number));
                        s += ";\"";
                    }
                    coupleList.Add(s);
                }
            }

            foreach (DanceInRound d in round.DancesInRound.OrderBy(d => d.SortOrder))
            {
                data += string.Format(";{0};{1};{2}", d.Dance.ShortName, d.Dance.DanceName, d.Dance.DanceName);
                // SortOrder serves as a 1-based index into coupleList, so the dances must be
                // numbered 1 to n in the order coupleList was filled.
                data = data + ";" + coupleList[d.SortOrder - 1];
            }

            return data;
        }

        /// <summary>
        /// Only records with a device id get the clear command, target 122 with empty data.
        /// </summary>
        public static void ClearDevices(Round round)
        {
            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                if (!String.IsNullOrEmpty(ejudge.DeviceId))
                {
                    ClearDevice(ejudge.DeviceId, round.EjudgeName);
                } 
            }
        }

        public static void ClearDevice(string deviceId, string eJudgeRoundId)
        {
            Instance.SendMessage(deviceId, 122, eJudgeRoundId, "");
        }

        /// <summary>
        /// Sends target 121 with empty data to every judge record of the round.
        /// </summary>
        public static void SendStart(Round round)
        {
            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                SendStart(ejudge.DeviceId, round.EjudgeName);
            }
        }

        public static void SendStart(string deviceId, string eJudgeRoundId)
        {
            Instance.SendMessage(deviceId, 121, eJudgeRoundId, "");
        }

        /// <summary>
        /// Sends target 113 for finals and 103 otherwise, with empty data.
        /// </summary>
        public static void SendSaveCmd(Round round)
        {
            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                Instance.SendMessage(ejudge.DeviceId, round.RoundType.IsFinal ? 113 : 103, round.EjudgeName, "");
            }
        }

        /// <summary>
        /// Resends the full round data as target 131, followed by 132 when the judge has marks.
        /// </summary>
        public static void SendConfig(Round round)
        {
            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                SendData(round, ejudge, 131);
            }
        }

        public static void MoveJudges(Round round, int dance, int heat)
        {
            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                MoveJudge(ejudge.DeviceId, round.EjudgeName, dance, heat);
            }
        }

        /// <summary>
        /// Data is "dance;heat" and the target is 300; competitionId is used as DoCmd.
        /// </summary>
        public static void MoveJudge(string deviceId, string competitionId, int dance, int heat)
        {
            var args = String.Format("{0};{1}", dance, heat);
            Instance.SendMessage(deviceId, 300, competitionId, args);
        }

        /// <summary>
        /// Data is the couple number followed by dance;heat for each dance from the given one
        /// through the last. Example: number 12, dance 2, heat 3 in a four-dance round gives
        /// 12;2;3;3;3;4;3. AddCouple uses target 220 and MoveCouple 200.
        /// </summary>
        public static void AddOrMoveCouple(Round round, string number, int dance, int heat, int targetId)
        {
            string data = number;
            for (int i = dance; i <= round.DancesInRound.Count; i++)
            {
                data += string.Format(";{0};{1}", i, heat);
            }

            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                Instance.SendMessage(ejudge.DeviceId, targetId, round.EjudgeName, data);
            }
        }

        public static void AddCouple(Round round, string number, int dance, int heat)
        {
            AddOrMoveCouple(round, number, dance, heat, 220);
        }

        public static void MoveCouple(Round round, string number, int dance, int heat)
        {
            AddOrMoveCouple(round, number, dance, heat, 200);
        }

        /// <summary>
        /// Like AddOrMoveCouple but without heats, with target 210: number 12 from dance 3 of four
        /// gives 12;3;4.
        /// </summary>
        public static void RemoveCouple(Round round, string number, int dance)
        {
            string data = number;
            for (int i = dance; i <= round.DancesInRound.Count; i++)
            {
                data += string.Format(";{0}", i);
            }

            foreach (EjudgeData ejudge in round.EjudgeData)
            {
                Instance.SendMessage(ejudge.DeviceId, 210, round.EjudgeName, data);
            }
        }

        /// <summary>
        /// Wraps the payload with sender "mTPS", the receiver device and DoCmd, and sends it under
        /// _lockObj. Failures are only written to the console, so callers never see an error.
        /// </summary>
        void SendMessage(string receiver, int targetId, string doCmd, string msgData)
        {
            var message = new TMQeJSMsg
            {
                TimeStamp = DateTime.Now,
                DoCmd = doCmd,
                MsgData = msgData,
                Receiver = receiver,
                ReceiverIP = "",
                ResponseId = 0,
                Sender = "mTPS",
                TargetId = targetId
            };

            try
            {
                lock (_lockObj)
                {
                    _outQueue.Send(message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

    }
}
