/*
 * Describes a kind of competition: federation, type strings, ranking-point flag, rule and judging
 * components. Competition builds its fallback Title from TypeString.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataModel.Models
{
  public class CompetitionType
  {
    public CompetitionType()
    {
      JudgingComponents = new List<JudgingComponent>();
    }

    public int Id { get; set; }
    public string Federation { get; set; }
    public string TypeString { get; set; }
    public string ShortName { get; set; }
    public string CompetitionKind { get; set; }
    public bool HasRankingPoints { get; set; }
    /// <summary>
    /// NotMapped keeps IsFormation, IsJMD and Js3CutOff out of the stored mapping.
    /// </summary>
    [NotMapped]
    public bool IsFormation { get; set; }
    [NotMapped]
    public bool IsJMD { get; set; }
    [NotMapped]
    public double Js3CutOff { get; set; }
    public virtual CompetitionRule CompetitionRule { get; set; }
    public virtual ICollection<JudgingComponent> JudgingComponents { get; set; }
  }
}
