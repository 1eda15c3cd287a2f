/*
 * Reads signature strokes from message data into a list of four-number tuples. Fields from index 3
 * onward are each split again. Those holding at least four values are parsed with the invariant
 * culture, so a dot is always the decimal separator.
 */
using com.obvevo.XD_Server;
using mobileControl.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MobileControlLib.EjudgeMessages
{
    public class SignatureMessage : EjudgeMessage
    {
        public IList<Tuple<double, double, double, double>> Coordinates { get; set; }

        public SignatureMessage(TMQeJSMsg message) : base(message)
        {
            var parts = TpsHelper.TPSSplitter(message.MsgData);
            Coordinates = new List<Tuple<double, double, double, double>>();

            for (int i = 3; i < parts.Length; ++i)
            {
                var coords = TpsHelper.TPSSplitter(parts[i]);
                // Fields with fewer than four values are skipped instead of failing, and any
                // values after the fourth are ignored.
                if (coords.Length > 3)
                {
                    Coordinates.Add(new Tuple<double, double, double, double>(double.Parse(coords[0], CultureInfo.InvariantCulture), double.Parse(coords[1], CultureInfo.InvariantCulture), double.Parse(coords[2], CultureInfo.InvariantCulture), double.Parse(coords[3], CultureInfo.InvariantCulture)));
                }
            }
        }
    }
}
