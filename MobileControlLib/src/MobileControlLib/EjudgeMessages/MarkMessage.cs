/*
 * Parses one mark from data of the form number;danceIndex;mark. For example, 57;2;X gives Number
 * 57, DanceIndex 2 and Mark "X"; non-numeric first fields make Int32.Parse throw.
 */
using System;
using com.obvevo.XD_Server;
using mobileControl.Helper;

namespace MobileControlLib.EjudgeMessages
{
    public class MarkMessage : EjudgeMessage
    {
        public int Number { get; set; }
        public int DanceIndex { get; set; }
        public string Mark { get; set; }

        public MarkMessage(TMQeJSMsg message)
            : base(message)
        {
            var parts = TpsHelper.TPSSplitter(message.MsgData);
            Number = Int32.Parse(parts[0]);
            DanceIndex = Int32.Parse(parts[1]);
            Mark = parts[2];
        }
    }
}
