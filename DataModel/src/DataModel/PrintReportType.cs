/*
 * Printable report kinds, numbered 0 for CorrectedStartList through 6 for RoundDraw.
 */
namespace DataModel
{
    public enum PrintReportType
    {
        CorrectedStartList,
        QualifiedCouples,
        Officials,
        WinnerCertificates,
        SkaktingTable,
        FinalTable,
        RoundDraw
    
    }
}
