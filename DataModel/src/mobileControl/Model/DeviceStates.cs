/*
 * Mobile device states covering start, data loading, final and qualification marking, signature,
 * logging and offline status; values follow declaration order, so StartNoData is 0 and the
 * default.
 */
namespace mobileControl.Model
{
    public enum DeviceStates { StartNoData, StartDataLoaded, StartRelease, StartOldData, MarkingFinal, FinalAllPlacesSet, FinalDanceConfirmed, MarkingQualification, QualfificationHelpmarks, LanguageSelection, Message, Signature, CompleteMarking, MarkingActive, MarkingSuspended, MarkingCanceled, MarkingCompleted, Logging, MarkingComleted, Offline, NoMarking, MarkingAvailable, MarkingNotAvailible, Info, MarkingPreview };

}
