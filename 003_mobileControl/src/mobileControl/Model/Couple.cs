using System.Collections.Generic;

namespace mobileControl.Model
{
    public class Couple
    {
        /// <summary>
        /// A final's couple dances the given dances; a preliminary round's couple gets null, as its
        /// dances follow from its heats.
        /// </summary>
        public Couple(IEnumerable<Dance> dances)
        {
        }

        public int Number { get; set; }
    }
}
