using System;
using com.obvevo.XD_Server;
using mobileControl.Helper;

namespace MobileControlLib.EjudgeMessages
{
    public class DeviceStateMessage : EjudgeMessage
    {
        public int DanceIndex { get; set; }
        public int Heat { get; set; }
        public int Marks { get; set; }

        public DeviceStateMessage(TMQeJSMsg message)
            : base(message)
        {
            var parts = TpsHelper.TPSSplitter(message.MsgData);
            // StateData explanation
            // [0] = battery charge level
            // [1] = main state code
            // [2] = substate code
            // [3] = danceIndex (index of current dance)
            // [4] = heatNumber (index of current heat)
            // [5] = noMarks (nr of marks this device has received so far)
            // [6] = battery charging status (battery / opportunity / fast)

            DanceIndex = Int32.Parse(parts[3]);
            Heat = Int32.Parse(parts[4]);
            Marks = Int32.Parse(parts[5]);
        }
    }
}
