using System.Collections.Generic;

namespace mobileControl.Model
{
    public class Couple
    {
        /// <summary>
        /// A final's couple is given the dances, a preliminary round's couple null; the dances are
        /// not kept, as nothing reads them.
        /// </summary>
        public Couple(IEnumerable<Dance> dances)
        {
        }

        public int Number { get; set; }
    }
}
