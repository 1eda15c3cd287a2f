namespace DataModel.Models
{
    #region Usings

    using System.Collections.Generic;


    #endregion

    /// <summary>
    /// A kind of round. Round names depend on fixed Id values: 2 is read as redance, 3 as first
    /// round and 4 as final. Changing these ids changes every generated round name. WdsfName uses
    /// IsFinal instead of Id 4, so the two must agree.
    /// </summary>
    public class RoundType
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="RoundType" /> class.
        /// </summary>
        public RoundType()
        {
            // Starts as an empty list so rounds can be added without a null check.
            Rounds = new List<Round>();
        }

        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        /// <value>
        ///     The id.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is final.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is final; otherwise, <c>false</c>.
        /// </value>
        public bool IsFinal { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance has drawing.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has drawing; otherwise, <c>false</c>.
        /// </value>
        public bool HasDrawing { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the allowed marking types.
        /// </summary>
        /// <value>
        ///     The allowed marking types.
        /// </value>
        public string AllowedMarkingTypes { get; set; }

        /// <summary>
        ///     Gets or sets the rounds.
        /// </summary>
        /// <value>
        ///     The rounds.
        /// </value>
        public virtual ICollection<Round> Rounds { get; set; }
    }
}
