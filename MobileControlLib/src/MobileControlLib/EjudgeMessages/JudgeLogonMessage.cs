/*
 * Logon message built in code instead of parsed; passing null to the base leaves RoundCode and
 * Sender null.
 */
using DataModel.Models;

namespace MobileControlLib.EjudgeMessages
{
    public class JudgeLogonMessage: EjudgeMessage
    {
        public Official Judge { get; set;}
        public string DeviceId { get;set; }
        public Round Round { get; set; }

        public JudgeLogonMessage()
            : base(null)
        {

        }
    }
}
