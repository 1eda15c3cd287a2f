/*
 * Turns a complete-marking message into marks per dance. The data holds a count, then for each
 * entry a dance index and a quoted list of marks, which TpsHelper splits a second time.
 */
using System;
using System.Collections.Generic;
using com.obvevo.XD_Server;
using mobileControl.Helper;

namespace MobileControlLib.EjudgeMessages
{
    public class CompleteMarkingMessage: EjudgeMessage
    {
        public Dictionary<int, List<string>> Marks { get; set; }

        public CompleteMarkingMessage(TMQeJSMsg message)
            : base(message)
        {
            Marks = new Dictionary<int, List<string>>();

            var parts = TpsHelper.TPSSplitter(message.MsgData);
            var numberOfSuits = Int32.Parse(parts[0]);

            for (int i = 0; i < numberOfSuits; i++)
            {
                var danceIndex = Int32.Parse(parts[i*2 + 1]);
                var suitParts = new List<string>();
                // A repeated dance index makes Add throw. Example: data 1;3;"X;1" splits to
                // ["1","3","X;1"], giving Marks[3] = ["X","1"].
                Marks.Add(danceIndex, suitParts);
                string[] suite = TpsHelper.TPSSplitter(parts[i*2 + 2]);
                suitParts.AddRange(suite);
            }

        }
    }
}
