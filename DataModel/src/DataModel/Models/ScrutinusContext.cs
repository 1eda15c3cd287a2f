using System.Data.Entity;
using System.Linq;
using System.Text.Json;

namespace DataModel.Models
{
    /// <summary>
    /// The scrutineering database. It connects by EF6's convention for its name, and a new
    /// database is created and seeded by DatabaseCreator from the shipped rule file.
    /// </summary>
    public class ScrutinusContext : DbContext
    {
        static ScrutinusContext()
        {
            Database.SetInitializer(new DatabaseCreator("DataModel.InitialData.Rules.xml"));
        }

        public DbSet<Dance> Dances { get; set; }

        public DbSet<Event> Events { get; set; }

        public DbSet<CountryCode> CountryCodes { get; set; }

        public DbSet<EjudgeData> EjudgeDatas { get; set; }

        public DbSet<Round> Rounds { get; set; }

        public DbSet<Parameter> Parameters { get; set; }

        /// <summary>
        /// Pairs Round.Competition with Competition.Rounds; CurrentRound is a link of its own.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Round>().HasOptional(r => r.Competition).WithMany(c => c.Rounds);
            modelBuilder.Entity<Competition>().HasOptional(c => c.CurrentRound).WithMany();
        }

        /// <summary>
        /// Stores the value, serialized as JSON, in the parameter with that name, adding the
        /// parameter when it is missing, and saves.
        /// </summary>
        public void SetParameter(string name, object value)
        {
            var parameter = Parameters.SingleOrDefault(p => p.ParameterName == name);
            if (parameter == null)
            {
                parameter = new Parameter { ParameterName = name };
                Parameters.Add(parameter);
            }

            parameter.SerializedValue = JsonSerializer.SerializeToUtf8Bytes(value);
            SaveChanges();
        }
    }
}
