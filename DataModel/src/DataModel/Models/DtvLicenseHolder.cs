using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataModel.Models
{
    public class DtvLicenseHolder
    {
        public int Id { get; set; }


        [MaxLength(20)]
        public string DtvId { get; set; }


        public int? WdsfMin { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Club { get; set; }


        public CountryCode Nationality { get; set; }


       
        /// <summary>
        /// Licences are held as one comma-joined column; see Licenses.
        /// </summary>
        public string LicensesAsString { get; set; }

      
        /// <summary>
        /// Read splits the column and write joins with commas. An empty string reads as one empty
        /// entry, a null column as no entry, and a licence containing a comma comes back as two.
        /// </summary>
        [NotMapped]
        public IEnumerable<string> Licenses
        {

            get { return LicensesAsString?.Split(new char[] {','}) ?? new string[0]; }
            set { LicensesAsString = string.Join(",", value); }
        }
    }
}
