/*
 * Declares one operation that reads the named file within a ScrutinusContext and returns a
 * sequence of ImportViewModel items, given a default Competition.
 */
using DataModel.Models;
using System.Collections.Generic;

namespace DataModel.Import
{
    public interface IFileImporter
    {

        IEnumerable<ImportViewModel> ImportFile(ScrutinusContext context, string filename, Competition defaultCompetition);

    }
}
