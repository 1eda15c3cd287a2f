/*
 * Seeds a newly created Scrutinus database: the Entity Framework initializer runs Seed only right
 * after it has created the database. Seed loads rule data from an XML source, then the country
 * list from an embedded tab-separated resource, then one empty event, and finally writes a version
 * parameter. Each stage is saved before the next one starts, so later stages can see rows the
 * earlier ones added.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Reflection;
using DataModel.Models;

namespace DataModel
{
    public class DatabaseCreator : CreateDatabaseIfNotExists<ScrutinusContext>
    {
        /// <summary>
        /// Written as the "DatabaseVersion" parameter at the end of Seed, after all seed data has
        /// been saved.
        /// </summary>
        private const int DatabaseVersion = 5;
     

        /// <summary>
        /// Name of xml resource file that is used as initial data 
        /// </summary>
        private string xmlResourcename;

    
        public DatabaseCreator(string xmlRuleFile)
        {
            xmlResourcename = xmlRuleFile;
        }



        public void LoadFromXml(ScrutinusContext context, string initialContent)
        {
            // The field is overwritten here, so a later Seed reads whatever source was loaded
            // last.
            xmlResourcename = initialContent;

            XmlLoader loader = new XmlLoader();
            loader.LoadFromXml(context, initialContent);

        }

        protected override void Seed(ScrutinusContext context)
        {
            base.Seed(context);

            // With no XML source nothing is seeded at all: no countries, no event and no version
            // parameter.
            if (xmlResourcename != null)
            {
             
                LoadFromXml(context, xmlResourcename);
                context.SaveChanges();

                LoadCounties(context);

                context.SaveChanges();


              

                context.Events.Add(new Event()
                {
                    Competitions = new List<Competition>(),
                    Title = ""
                });
                context.SaveChanges();



                // set the datbase version
                context.SetParameter("DatabaseVersion", DatabaseVersion);
            }
        }


        private void LoadCounties( ScrutinusContext context )
        {
            // Each line must hold at least two tab-separated fields, long name first and IOC code
            // second. Any further fields are ignored.
            using ( var st = typeof(XmlLoader).Assembly.GetManifestResourceStream("DataModel.InitialData.counties.txt") )
            {
                var sr = new System.IO.StreamReader(st);
                while (!sr.EndOfStream)
                {
                    string[] li = sr.ReadLine().Split(new char[]{'\t'});
                    context.CountryCodes.Add(new CountryCode() { LongName = li[0], IocCode = li[1] });
                }
            }

            context.SaveChanges();
        }


      
    }
}
