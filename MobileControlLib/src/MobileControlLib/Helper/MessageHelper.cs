/*
 * Chooses the message class for an incoming eJudge message from its TargetId. Targets 11 and 21
 * both parse as a mark, 12 and 22 as complete marking, and 31 as a signature. Every other target
 * returns null, which callers must check.
 */
using com.obvevo.XD_Server;
using MobileControlLib.EjudgeMessages;

namespace MobileControlLib.Helper
{
    public static class MessageHelper
    {
        public static EjudgeMessage EjudgeMessageFactory(TMQeJSMsg message)
        {
            switch (message.TargetId)
            {
                case 1: // DeviceState == 1
                    return new DeviceStateMessage(message);
                case 11:
                case 21:
                    return new MarkMessage(message);
                case 12:
                case 22:
                    return new CompleteMarkingMessage(message);
                case 31:
                    return new SignatureMessage(message);
                default:
                    return null;
            }
        }
    }
}
