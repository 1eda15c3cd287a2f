using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;

namespace Scrutinus.Localization
{
    /// <summary>
    /// Looks up localized texts in the language the application is set to.
    /// </summary>
    public static class LocalizationService
    {
        private static CultureInfo applicationLanguage;

        /// <summary>
        /// Language of the texts and of the round names; the current UI culture until it is set.
        /// </summary>
        public static CultureInfo ApplicationLanguage
        {
            get { return applicationLanguage ?? CultureInfo.CurrentUICulture; }
            set { applicationLanguage = value; }
        }

        /// <summary>
        /// Resolves a property of a strongly typed resource class, as in () => Text.Dancing, in
        /// ApplicationLanguage.
        /// </summary>
        public static T Resolve<T>(Expression<Func<T>> resource)
        {
            var member = ((MemberExpression)resource.Body).Member;
            var resourceManager = (ResourceManager)member.DeclaringType
                .GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null);
            return (T)resourceManager.GetObject(member.Name, ApplicationLanguage);
        }

        /// <summary>
        /// Resolves a key of the form Assembly:Dictionary:Key, as in "DataModel:Text:Dancing": the
        /// resource Key of the resource file named Dictionary in the named assembly, in
        /// ApplicationLanguage.
        /// </summary>
        public static string Resolve(string key)
        {
            var parts = key.Split(':');
            var assembly = Assembly.Load(new AssemblyName(parts[0]));
            var baseName = assembly.GetManifestResourceNames()
                .Where(n => n.EndsWith(".resources"))
                .Select(n => n.Substring(0, n.Length - ".resources".Length))
                .First(n => n == parts[1] || n.EndsWith("." + parts[1]));
            return new ResourceManager(baseName, assembly).GetString(parts[2], ApplicationLanguage);
        }
    }
}
