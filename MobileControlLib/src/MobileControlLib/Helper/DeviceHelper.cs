/*
 * Applies device state reports to Device objects and prepares per-judge eJudge records for a
 * round. UpdateDeviceState splits a report laid out like the one described in DeviceStateMessage
 * and picks a DeviceStates value from the main state and substate codes. CreateEjudgeData finds or
 * creates one EjudgeData per judge of the round's competition and links existing records to known
 * devices. It saves the context once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.Models;
using mobileControl.Model;

namespace MobileControlLib.Helper
{
    public static class DeviceHelper
    {
        /// <summary>
        /// Battery level comes from field 0, main state from field 1 and substate from field 2, and
        /// the report needs at least seven fields. Any charging status other than "battery" counts
        /// as charging. Example: "80;0;1;0;0;0;fast" sets BatteryLevel 80, IsCharging true and
        /// MarkingSuspended.
        /// </summary>
        public static void UpdateDeviceState(Device dev, string stateData)
        {
            string[] parts = mobileControl.Helper.TpsHelper.TPSSplitter(stateData);
            dev.BatteryLevel = Int32.Parse(parts[0]);
            int state = Int32.Parse(parts[1]);
            int situation = Int32.Parse(parts[2]);
            dev.IsCharging = parts[6] != "battery";

            // Combinations without a case, such as main state 3 or state 0 with substate 8, leave
            // DeviceState as it was.
            switch (state)
            {
                case 0:
                    switch (situation)
                    {
                        case 0:
                            dev.DeviceState = DeviceStates.MarkingActive;
                            break;
                        case 1:
                            dev.DeviceState = DeviceStates.MarkingSuspended;
                            break;
                        case 2:
                            dev.DeviceState = DeviceStates.MarkingCanceled;
                            break;
                        case 3:
                            dev.DeviceState = DeviceStates.MarkingCompleted;
                            break;
                    }
                    break;
                case 1:
                    switch (situation)
                    {
                        case 0:
                        case 1:
                            dev.DeviceState = DeviceStates.Logging;
                            break;
                        case 2:
                            dev.DeviceState = DeviceStates.MarkingComleted;
                            break;
                        case 8:
                            dev.DeviceState = DeviceStates.Offline;
                            break;
                    }
                    break;
                case 2:
                    switch (situation)
                    {
                        case 0:
                            dev.DeviceState = DeviceStates.NoMarking;
                            break;
                        case 1:
                            dev.DeviceState = DeviceStates.MarkingAvailable;
                            break;
                        case 2:
                            dev.DeviceState = DeviceStates.MarkingNotAvailible;
                            break;
                        case 8:
                            dev.DeviceState = DeviceStates.Offline;
                            break;
                    }
                    break;
                // Main states 4 and 5 do not look at the substate.
                case 4:
                    dev.DeviceState = DeviceStates.Info;
                    break;
                case 5:
                    dev.DeviceState = DeviceStates.MarkingPreview;
                    break;
            }
        }

        /// <summary>
        /// Returns the records in the order GetJudges yields the judges. Only records that already
        /// existed get their Device relinked, and one whose DeviceId matches no device in
        /// existingDevices gets a null Device.
        /// </summary>
        public static IEnumerable<EjudgeData> CreateEjudgeData(ScrutinusContext context, Round round, IEnumerable<Device> existingDevices)
        {
            var ejlist = new List<EjudgeData>();
            foreach (var judge in round.Competition.GetJudges())
            {
                // SingleOrDefault throws if more than one record exists for the same round and
                // judge.
                var ejudge = context.EjudgeDatas.SingleOrDefault(e => e.Round.Id == round.Id && e.Judge.Id == judge.Id);

                if (ejudge == null)
                {
                    ejudge = new EjudgeData
                    {
                        DefaultLanguage = "EN",
                        DeviceId = "",
                        Judge = judge,
                        Round = round
                    };
                    context.EjudgeDatas.Add(ejudge);
                    // New records go into both the context and the round's collection, so
                    // round.EjudgeData includes them before SaveChanges runs.
                    round.EjudgeData.Add(ejudge);
                }
                else
                {
                    Device existingDev = existingDevices.FirstOrDefault(d => d.DeviceId == ejudge.DeviceId);
                    ejudge.Device = existingDev;
                }
                ejlist.Add(ejudge);
            }
            context.SaveChanges();
            return ejlist;
        }
    }
}
