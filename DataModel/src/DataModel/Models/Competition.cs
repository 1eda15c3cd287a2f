/*
 * Holds one competition's data as an entity that raises INotifyPropertyChanged notifications: its
 * type, age group, class and section, parent event, rounds, participants, officials, judging
 * sheets, times and upload state. Each setter returns early when the new value equals the stored
 * one. Otherwise it stores the value and raises its own name plus the computed properties that
 * read it: Title, ShortName, TitleAndRound, StartGroup, Statistic and IsCompetitionNotStarted.
 * Those display strings are rebuilt from the related objects on every read. The count of dancing
 * participants is cached and recounted only while the cache holds -1. Equality and hashing depend
 * on Id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DataModel.Models
{
  public class Competition : INotifyPropertyChanged
  {
    // Constructor
    public Competition()
    {
      Participants = new List<Participant>();
      Dances = new List<DancesInCompetition>();
      Officials = new List<OfficialInCompetition>();
      Rounds = new List<Round>();
      ClimbUps = new List<ClimbUp>();
      JudgingSheets = new List<JudgingSheetData>();
      LateEntriesAllowed = true;
      Canceled = false;
      FirstStartNumber = 1;
      numberParticipantsDancing = -1;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged directly rather than through the virtual OnPropertyChanged, so an
    /// override of OnPropertyChanged does not see the names raised here.
    /// </summary>
    private void RaiseEvent(string property)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(property));
      }
    }

    private string title;
    /// <summary>
    /// Cache behind NumberParticipantsDancing. A negative value means not yet counted. Null means
    /// no value, and the getter keeps it null.
    /// </summary>
    private int? numberParticipantsDancing;
    private int id;
    private AgeGroup ageGroup;
    private AgeGroup combinedAgeGroup;
    private Class @class;
    private Class combinedClass;
    private ICollection<ClimbUp> climbUps;
    private CompetitionType competitionType;
    private Round currentRound;
    private ICollection<DancesInCompetition> dances;
    private int defaultCouplesPerHeat;
    private DateTime? endTime;
    private Event @event;
    private string externalId;
    private string combinedExternalId;
    private MarkingTypes finalType;
    private MarkingTypes markingType;
    private int firstRoundType;
    private string floor;
    private DateTime? lastDtvDownload;
    private DateTime? lastDtvUpload;
    private bool hasRankingPoints;
    private bool dtvResultUploaded;
    private bool lateEntriesAllowed;
    private bool resultSend;
    private bool canceled;
    private int? placeOffset;
    private Competition parentCompetition;
    private string winnerCertificateTemplate;
    private ICollection<OfficialInCompetition> officials;
    private ICollection<Participant> participants;
    private ICollection<JudgingSheetData> judgingSheets;
    private int planedNumberOfRounds;
    private int visitors;
    private string dtvJson;
    private string dtvChecksum;
    private string report;
    private ICollection<Round> rounds;
    private Section section;
    private int stars;
    private DateTime? startTime;
    private DateTime? actualStartTime;
    private CompetitionState state;
    private int firstStartNumber;
    private int? minStarters;
    private int? maxStarters;
    private int? maxForeingnStarters;
    private string wGFolderCode;
    private int? numberCouplesRegistered;

    public int Id
    {
      set
      {
        // Id is the only input to Equals and GetHashCode, so changing it while the object sits in
        // a hashed collection breaks lookups of that entry.
        if (id == value) { return; }
        id = value;
        OnPropertyChanged("Id");
      }
      get { return id; }
    }

    public virtual AgeGroup AgeGroup
    {
      set
      {
        // Title, ShortName, TitleAndRound and StartGroup all read the age group, so each is raised
        // along with AgeGroup itself to let bound views refresh.
        if (!Equals(ageGroup, value))
        {
          ageGroup = value;
          OnPropertyChanged("Title");
          OnPropertyChanged("ShortName");
          OnPropertyChanged("TitleAndRound");
          OnPropertyChanged("StartGroup");
          OnPropertyChanged("AgeGroup");
        }
      }
      get { return ageGroup; }
    }
    public virtual AgeGroup CombinedAgeGroup
    {
      set
      {
        // Only StartGroup reads the combined age group, so it is the one extra notification.
        if (!Equals(combinedAgeGroup, value))
        {
          combinedAgeGroup = value;
          OnPropertyChanged("StartGroup");
          OnPropertyChanged("CombinedAgeGroup");
        }
      }
      get { return combinedAgeGroup; }
    }

    public virtual Class Class
    {
      set
      {
        // The class short name appears in Title and StartGroup, and ShortName and TitleAndRound
        // embed Title, so all four are raised.
        if (!Equals(@class, value))
        {
          @class = value;
          OnPropertyChanged("Title");
          OnPropertyChanged("ShortName");
          OnPropertyChanged("TitleAndRound");
          OnPropertyChanged("StartGroup");
          OnPropertyChanged("Class");
        }
      }
      get { return @class; }
    }

    public virtual Class CombinedClass
    {
      set
      {
        // Only StartGroup reads CombinedClass.
        if (!Equals(combinedClass, value))
        {
          combinedClass = value;
          OnPropertyChanged("StartGroup");
          OnPropertyChanged("CombinedClass");
        }
      }
      get { return combinedClass; }
    }

    public virtual ICollection<ClimbUp> ClimbUps
    {
      set
      {
        // Collection setters fire only when the assigned collection is not Equal to the stored
        // one. Adding to or removing from the current collection raises nothing.
        if (!Equals(climbUps, value))
        {
          climbUps = value;
          OnPropertyChanged("ClimbUps");
        }
      }
      get { return climbUps; }
    }



    public virtual CompetitionType CompetitionType
    {
      set
      {
        // TypeString opens the fallback Title, so Title and the strings built on it are raised.
        // StartGroup does not use the type.
        if (!Equals(competitionType, value))
        {
          competitionType = value;
          OnPropertyChanged("Title");
          OnPropertyChanged("ShortName");
          OnPropertyChanged("TitleAndRound");
          OnPropertyChanged("CompetitionType");
        }
      }
      get { return competitionType; }
    }

    public virtual Round CurrentRound
    {
      set
      {
        // A null round means the competition has not started. IsCompetitionNotStarted and the
        // round suffix of TitleAndRound both depend on this value.
        if (!Equals(currentRound, value))
        {
          currentRound = value;
          OnPropertyChanged("IsCompetitionNotStarted");
          OnPropertyChanged("TitleAndRound");
          OnPropertyChanged("CurrentRound");
        }
      }
      get { return currentRound; }
    }

    public virtual ICollection<DancesInCompetition> Dances
    {
      set
      {
        if (!Equals(dances, value))
        {
          dances = value;
          OnPropertyChanged("Dances");
        }
      }
      get { return dances; }
    }

    public int DefaultCouplesPerHeat
    {
      set
      {
        if (value == defaultCouplesPerHeat) { return; }
        defaultCouplesPerHeat = value;
        OnPropertyChanged("DefaultCouplesPerHeat");
      }
      get { return defaultCouplesPerHeat; }
    }
    public DateTime? EndTime
    {
      set
      {
        // Nullable values go through the static Equals, which treats two nulls as equal and
        // otherwise compares the boxed values.
        if (Equals(endTime, value)) { return; }
        endTime = value;
        OnPropertyChanged("EndTime");
      }
      get { return endTime; }
    }
    public virtual Event Event
    {
      set
      {
        if (!Equals(@event, value))
        {
          @event = value;
          OnPropertyChanged("Event");
        }
      }
      get { return @event; }
    }
    public string ExternalId
    {
      set
      {
        // Strings compare ordinally, so a change in letter case alone counts as a change and
        // raises the event.
        if (string.Equals(externalId, value, StringComparison.Ordinal)) { return; }
        externalId = value;
        OnPropertyChanged("ExternalId");
      }
      get { return externalId; }
    }
    public string CombinedExternalId
    {
      set
      {
        if (string.Equals(combinedExternalId, value, StringComparison.Ordinal)) { return; }
        combinedExternalId = value;
        OnPropertyChanged("CombinedExternalId");
      }
      get { return combinedExternalId; }
    }
    public MarkingTypes FinalType
    {
      set
      {
        if (finalType == value) { return; }
        finalType = value;
        OnPropertyChanged("FinalType");
      }
      get { return finalType; }
    }
    public MarkingTypes MarkingType
    {
      set
      {
        if (markingType == value) { return; }
        markingType = value;
        OnPropertyChanged("MarkingType");
      }
      get { return markingType; }
    }
    public int FirstRoundType
    {
      set
      {
        if (firstRoundType == value) { return; }
        firstRoundType = value;
        OnPropertyChanged("FirstRoundType");
      }
      get { return firstRoundType; }
    }
    public string Floor
    {
      set
      {
        if (string.Equals(floor, value, StringComparison.Ordinal)) { return; }
        floor = value;
        OnPropertyChanged("Floor");
      }
      get { return floor; }
    }
    public DateTime? LastDtvDownload
    {
      set
      {
        if (Equals(lastDtvDownload, value)) { return; }
        lastDtvDownload = value;
        OnPropertyChanged("LastDtvDownload");
      }
      get { return lastDtvDownload; }
    }
    public DateTime? LastDtvUpload
    {
      set
      {
        if (Equals(lastDtvUpload, value)) { return; }
        lastDtvUpload = value;
        OnPropertyChanged("LastDtvUpload");
      }
      get { return lastDtvUpload; }
    }
    public bool HasRankingPoints
    {
      set
      {
        if (hasRankingPoints == value) { return; }
        hasRankingPoints = value;
        OnPropertyChanged("HasRankingPoints");
      }
      get { return hasRankingPoints; }
    }
    public bool DtvResultUploaded
    {
      set
      {
        if (dtvResultUploaded == value) { return; }
        dtvResultUploaded = value;
        OnPropertyChanged("DtvResultUploaded");
      }
      get { return dtvResultUploaded; }
    }
    public bool LateEntriesAllowed
    {
      set
      {
        if (lateEntriesAllowed == value) { return; }
        lateEntriesAllowed = value;
        OnPropertyChanged("LateEntriesAllowed");
      }
      get { return lateEntriesAllowed; }
    }
    public bool ResultSend
    {
      set
      {
        if (resultSend == value) { return; }
        resultSend = value;
        OnPropertyChanged("ResultSend");
      }
      get { return resultSend; }
    }
    public bool Canceled
    {
      set
      {
        if (canceled == value) { return; }
        canceled = value;
        OnPropertyChanged("Canceled");
      }
      get { return canceled; }
    }
    public int? PlaceOffset
    {
      set
      {
        if (Equals(placeOffset, value)) { return; }
        placeOffset = value;
        OnPropertyChanged("PlaceOffset");
      }
      get { return placeOffset; }
    }
    public virtual Competition ParentCompetition
    {
      set
      {
        // The static Equals calls the Competition override, which compares only Id. Assigning
        // another instance with the same Id is therefore ignored, and the old object stays.
        if (!Equals(parentCompetition, value))
        {
          parentCompetition = value;
          OnPropertyChanged("ParentCompetition");
        }
      }
      get { return parentCompetition; }
    }
    public string WinnerCertificateTemplate
    {
      set
      {
        if (string.Equals(winnerCertificateTemplate, value, StringComparison.Ordinal)) { return; }
        winnerCertificateTemplate = value;
        OnPropertyChanged("WinnerCertificateTemplate");
      }
      get { return winnerCertificateTemplate; }
    }
    public virtual ICollection<OfficialInCompetition> Officials
    {
      set
      {
        if (!Equals(officials, value))
        {
          officials = value;
          OnPropertyChanged("Officials");
        }
      }
      get { return officials; }
    }
    public virtual ICollection<Participant> Participants
    {
      set
      {
        if (!Equals(participants, value))
        {
          participants = value;
          // Statistic and NumberParticipantsDancing are computed from the participant list, so
          // replacing the list raises them. The cached dancing count is reset for a recount.
          numberParticipantsDancing = -1;
          OnPropertyChanged("NumberParticipantsDancing");
          OnPropertyChanged("Statistic");
          OnPropertyChanged("Participants");
        }
      }
      get { return participants; }
    }
    public virtual ICollection<JudgingSheetData> JudgingSheets
    {
      set
      {
        if (!Equals(judgingSheets, value))
        {
          judgingSheets = value;
          OnPropertyChanged("JudgingSheets");
        }
      }
      get { return judgingSheets; }
    }
    public int PlanedNumberOfRounds
    {
      set
      {
        if (planedNumberOfRounds == value) { return; }
        planedNumberOfRounds = value;
        OnPropertyChanged("PlanedNumberOfRounds");
      }
      get { return planedNumberOfRounds; }
    }
    public int Visitors
    {
      set
      {
        if (visitors == value) { return; }
        visitors = value;
        OnPropertyChanged("Visitors");
      }
      get { return visitors; }
    }
    /// <summary>
    /// MaxLength without a number declares the largest length the store allows, while DtvChecksum
    /// below is capped at 40 characters.
    /// </summary>
    [MaxLength]
    public string DtvJson
    {
      set
      {
        if (string.Equals(dtvJson, value, StringComparison.Ordinal)) { return; }
        dtvJson = value;
        OnPropertyChanged("DtvJson");
      }
      get { return dtvJson; }
    }
    [MaxLength(40)]
    public string DtvChecksum
    {
      set
      {
        if (string.Equals(dtvChecksum, value, StringComparison.Ordinal)) { return; }
        dtvChecksum = value;
        OnPropertyChanged("DtvChecksum");
      }
      get { return dtvChecksum; }
    }
    [MaxLength]
    public string Report
    {
      set
      {
        if (string.Equals(report, value, StringComparison.Ordinal)) { return; }
        report = value;
        OnPropertyChanged("Report");
      }
      get { return report; }
    }
    public virtual ICollection<Round> Rounds
    {
      set
      {
        if (!Equals(rounds, value))
        {
          rounds = value;
          OnPropertyChanged("Rounds");
        }
      }
      get { return rounds; }
    }
    public virtual Section Section
    {
      set
      {
        if (!Equals(section, value))
        {
          section = value;
          OnPropertyChanged("Title");
          OnPropertyChanged("ShortName");
          OnPropertyChanged("TitleAndRound");
          OnPropertyChanged("Section");
        }
      }
      get { return section; }
    }
    public int Stars
    {
      set
      {
        if (stars == value) { return; }
        stars = value;
        OnPropertyChanged("Stars");
      }
      get { return stars; }
    }
    public DateTime? StartTime
    {
      set
      {
        if (Equals(startTime, value)) { return; }
        startTime = value;
        OnPropertyChanged("StartTime");
      }
      get { return startTime; }
    }
    public DateTime? ActualStartTime
    {
      set
      {
        if (Equals(actualStartTime, value)) { return; }
        actualStartTime = value;
        OnPropertyChanged("ActualStartTime");
      }
      get { return actualStartTime; }
    }
    public CompetitionState State
    {
      set
      {
        if (state == value) { return; }
        state = value;
        OnPropertyChanged("State");
      }
      get { return state; }
    }
    public int FirstStartNumber
    {
      set
      {
        if (firstStartNumber == value) { return; }
        firstStartNumber = value;
        OnPropertyChanged("FirstStartNumber");
      }
      get { return firstStartNumber; }
    }
    /// <summary>
    /// NotMapped keeps this and the two starter limits below out of the database mapping, so they
    /// are not persisted with the entity.
    /// </summary>
    [NotMappedAttribute]
    public int? MinStarters
    {
      set
      {
        if (Equals(minStarters, value)) { return; }
        minStarters = value;
        OnPropertyChanged("MinStarters");
      }
      get { return minStarters; }
    }
    [NotMappedAttribute]
    public int? MaxStarters
    {
      set
      {
        if (Equals(maxStarters, value)) { return; }
        maxStarters = value;
        OnPropertyChanged("MaxStarters");
      }
      get { return maxStarters; }
    }
    [NotMappedAttribute]
    public int? MaxForeingnStarters
    {
      set
      {
        if (Equals(maxForeingnStarters, value)) { return; }
        maxForeingnStarters = value;
        OnPropertyChanged("MaxForeingnStarters");
      }
      get { return maxForeingnStarters; }
    }
    public string Title
    {
      set
      {
        // Stores the raw text. A null or whitespace title makes the getter fall back to the
        // composed name.
        if (string.Equals(title, value, StringComparison.Ordinal)) { return; }
        title = value;
        OnPropertyChanged("ShortName");
        OnPropertyChanged("TitleAndRound");
        OnPropertyChanged("Title");
      }
      get
      {
        // Example: type string "A", age group name "B", class short name "C" and section name "D"
        // give "A B C D". A class short name of "-" is dropped with its space, giving "A B D".
        // With all four objects null the result is two spaces.
        if (!string.IsNullOrWhiteSpace(title))
        {
          return title;
        }
        return (this.CompetitionType != null ? this.CompetitionType.TypeString : "") + " "
                + (this.AgeGroup != null ? this.AgeGroup.AgeGroupName : "")
                + ((this.Class != null && this.Class.ClassShortName != "-") ? " " + this.Class.ClassShortName : "")
                + " " + (this.Section != null ? this.Section.SectionName : "");
      }
    }
    [NotMappedAttribute]
    public string ShortName
    {
      get
      {
        // Null-conditional parts yield null, which concatenation treats as empty. Title "T", age
        // group short name "a" and section short name "s" give "T / a s"; with neither object set
        // the result is "T /  ".
        return Title + " / " + this.AgeGroup?.ShortName + " " + this.Section?.ShortName;
      }
    }
    public string WGFolderCode
    {
      set
      {
        if (string.Equals(wGFolderCode, value, StringComparison.Ordinal)) { return; }
        wGFolderCode = value;
        OnPropertyChanged("WGFolderCode");
      }
      get { return wGFolderCode; }
    }
    [NotMappedAttribute]
    public bool IsCompetitionNotStarted { get { return CurrentRound == null; } }
    [NotMappedAttribute]
    public string StartGroup
    {
      get
      {
        // Checks run in order, so a combined age group wins over a combined class. Only the last
        // branch tests AgeGroup and Class for null, so the first two expect both to be set.
        // Example: age group "X", combined "Y", class "C" gives "X / Y C"; combined class "D"
        // instead gives "X C / D"; neither gives "X C"; no AgeGroup or Class gives "".
        if (CombinedAgeGroup != null)
          return this.AgeGroup.ShortName + " / " + CombinedAgeGroup.ShortName + " " + this.Class.ClassShortName;
        if (CombinedClass != null)
          return this.AgeGroup.ShortName + " " + this.Class.ClassShortName + " / " + CombinedClass.ClassShortName;
        if (this.AgeGroup != null && this.Class != null)
          return this.AgeGroup.ShortName + " " + this.Class.ClassShortName;
        return "";
      }

    }
    [NotMappedAttribute]
    public int? NumberParticipantsDancing
    {
      set
      {
        if (Equals(numberParticipantsDancing, value)) { return; }
        // Statistic and this property are raised through both OnPropertyChanged and RaiseEvent.
        // Setting -1 makes the next read recount. Setting null stores null, which the getter keeps
        // because a lifted comparison of null with 0 is false.
        numberParticipantsDancing = value;
        OnPropertyChanged("Statistic");
        OnPropertyChanged("NumberParticipantsDancing");
        RaiseEvent("NumberParticipantsDancing");
        RaiseEvent("Statistic");
      }
      get
      {
        // Lazy count: while the cache is negative, counts participants whose State is Dancing and
        // stores the result, with a null Participants giving 0. Example: 10 participants with 7
        // dancing and a cache of -1 stores and returns 7. Later state changes of participants are
        // not seen until the cache is reset.
        if (numberParticipantsDancing < 0)
        {
          numberParticipantsDancing = (Participants?.Count(p => p.State == CoupleState.Dancing)) ?? 0;
        }
        return numberParticipantsDancing;
      }
    }
    [NotMappedAttribute]
    public int? NumberCouplesRegistered
    {
      set
      {
        // Optional registered count. While it is null, Statistic uses the size of Participants
        // instead.
        if (Equals(numberCouplesRegistered, value)) { return; }
        numberCouplesRegistered = value;
        OnPropertyChanged("Statistic");
        OnPropertyChanged("NumberCouplesRegistered");
      }
      get { return numberCouplesRegistered; }
    }
    [NotMappedAttribute]
    public string Statistic
    {
      get
      {
        // Formats "registered / dancing". With no registered count, 12 participants of whom 9 are
        // dancing give "12 / 9"; a registered count of 15 gives "15 / 9". The fallbacks read
        // Participants directly, so it must be non-null whenever either count is null.
        return string.Format("{0} / {1}", NumberCouplesRegistered.HasValue ? NumberCouplesRegistered.Value : Participants.Count,
                                          NumberParticipantsDancing.HasValue ? NumberParticipantsDancing.Value : Participants.Count(p => p.State == CoupleState.Dancing));
      }
    }
    [NotMappedAttribute]
    public string TitleAndRound
    {
      get
      {
        // Once a round is set, appends " / " and its name, e.g. "T / R". Before that the result
        // equals Title.
        if (CurrentRound != null)
        {
          return Title + " / " + CurrentRound.Name;
        }
        else return Title;
      }
    }

    public override bool Equals(object obj)
    {
      // Compares Id only. A null or non-Competition argument yields a null Id, which never equals
      // an int, so the result is false. Two distinct objects whose Id is still 0 are equal.
      return (obj as Competition)?.Id == Id;
    }

    public override int GetHashCode()
    {
      // Hashes the same Id that Equals compares, so equal competitions share a hash code.
      return Id.GetHashCode();
    }

    public List<Official> GetJudges()
    {
      // Keeps officials whose Role is set and has Id 1, projects each to its Official and sorts by
      // Sign into a new list. Officials must be non-null.
      return this.Officials.Where(o => o.Role != null && o.Role.Id == 1).Select(o => o.Official).OrderBy(j => j.Sign).ToList();
    }

    public void RaiseDancesChanges()
    {
      // Lets callers announce changes made inside the Dances collection, which the Dances setter
      // cannot detect. The name is raised through RaiseEvent.
      RaiseEvent("Dances");
    }

    public virtual void OnPropertyChanged(string propertyName)
    {
      // Copies the delegate to a local first, so a handler removed on another thread between the
      // check and the call cannot cause a null invocation. Being virtual, it lets derived types
      // intercept the setters' notifications.
      var handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }


}
