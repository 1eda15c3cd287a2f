/*
 * Carries a Device; the constructor copies only the base fields and leaves Device for callers to
 * set.
 */
using com.obvevo.XD_Server;
using DataModel.Models;

namespace MobileControlLib.EjudgeMessages
{
    public class NewDeviceMessage : EjudgeMessage
    {
        public Device Device { get; set; }

        public NewDeviceMessage(TMQeJSMsg message)
            : base(message)
        {

        }
    }
}
