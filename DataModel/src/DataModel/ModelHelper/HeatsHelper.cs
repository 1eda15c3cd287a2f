using System.Collections.Generic;
using System.Linq;
using DataModel.Models;

namespace DataModel.ModelHelper
{
    public static class HeatsHelper
    {
        /// <summary>
        /// The round's drawings: for each dance of the round its heats in heat order, each heat
        /// the participants drawn into it, ordered by number.
        /// </summary>
        public static Dictionary<DanceInRound, List<List<Participant>>> GetHeats(ScrutinusContext context, int roundId)
        {
            var round = context.Rounds.Single(r => r.Id == roundId);

            return round.DancesInRound.ToDictionary(
                dance => dance,
                dance => dance.Drawings.GroupBy(d => d.Heat)
                                       .OrderBy(h => h.Key)
                                       .Select(h => h.Select(d => d.Participant).OrderBy(p => p.Number).ToList())
                                       .ToList());
        }
    }
}
