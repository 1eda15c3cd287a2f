/*
 * Queue message with public fields that XmlMessageFormatter serializes. It carries eJudge data in
 * both directions: outgoing commands and the incoming messages parsed by the EjudgeMessage
 * classes.
 */
using System;

namespace com.obvevo.XD_Server
{
		public class TMQeJSMsg
		{
			public TMQeJSMsg()
			{
			}

			public string DoCmd;
			public string MsgData;
			public string Receiver;
			public string ReceiverIP;
			public int ResponseId;
			public string Sender;
			public int TargetId;
			public DateTime TimeStamp;
		}
}
