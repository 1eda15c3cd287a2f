/*
 * Base for parsed eJudge messages. It copies DoCmd into RoundCode and copies Sender; a null
 * message leaves both null.
 */
using com.obvevo.XD_Server;

namespace MobileControlLib.EjudgeMessages
{
    public class EjudgeMessage
    {
        public string RoundCode { get; set; }
        public string Sender { get; set; }
        public bool IsHandled { get; set; }

        public EjudgeMessage(TMQeJSMsg message)
        {
            if (message == null) return;
            RoundCode = message.DoCmd;
            Sender = message.Sender;
        }
    }
}
