/*
 * Four disqualification levels; None is 0, so unset fields read as None.
 */
namespace DataModel.Models
{
    public enum DtvDisqualificationFlag {  None, WarningSylabus, DisqualificationSylabus,  Disqualification}
}
