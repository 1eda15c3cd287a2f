/*
 * Base for models that keep per-property validation messages and raise PropertyChanged either by
 * name or by a lambda naming the property. Messages live in a dictionary keyed by property name,
 * each holding a sequence of strings, and HasErrors is true when any sequence is non-empty.
 * AddModelError replaces a property's messages with a single one and announces HasErrors, while
 * Validate empties the dictionary. The dictionary is excluded from binary serialization, so the
 * members that read it check it for null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DataModel.Models
{
    [Serializable]
    public class ModelBaseClass : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Field initializers do not run on binary deserialization, so afterwards this is null;
        /// HasErrors and GetErrors treat that as no errors and Validate recreates it.
        /// </summary>
        [NonSerialized]
        protected Dictionary<string, IEnumerable<string>> controlErrorMessage = new Dictionary<string, IEnumerable<string>>();

        /// <summary>
        ///     Indicates whether the object has any validation errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                if (controlErrorMessage == null)
                {
                    return false;
                }
                // A key holding an empty list counts as valid, so a property checked without
                // failures does not make HasErrors true.
                return controlErrorMessage.Values.Any(v => v.Any());
            }
        }

        public void Validate()
        {
            if (controlErrorMessage == null)
            {
                controlErrorMessage = new Dictionary<string, IEnumerable<string>>();
            }
            controlErrorMessage.Clear();
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Returns null rather than an empty sequence for a null name or a property with no
            // entry.
            if (propertyName == null || controlErrorMessage == null ||
                !controlErrorMessage.ContainsKey(propertyName))
            {
                return null;
            }
            return controlErrorMessage[propertyName];
        }

        public void AddModelError(string propertyName, string errorMessage)
        {
            if (controlErrorMessage.ContainsKey(propertyName))
            {
                controlErrorMessage.Remove(propertyName);
            }
            // Replacing rather than appending keeps one message per property, e.g. two calls for
            // the same name leave only the second message.
            controlErrorMessage.Add(propertyName, new[] { errorMessage });
            RaisePropertyChanged(() => HasErrors);
        }

        private void ValidateModelProperty(object value, PropertyInfo propertyInfo)
        {
            if (controlErrorMessage.ContainsKey(propertyInfo.Name))
            {
                controlErrorMessage.Remove(propertyInfo.Name);
            }
            // Runs each ValidationAttribute on the property against the given value and keeps the
            // messages of those that fail; when all pass an empty list is stored, which HasErrors
            // reads as valid.
            var errorMessages = from x in propertyInfo.GetCustomAttributes(true).OfType<ValidationAttribute>() where !x.IsValid(value) select x.FormatErrorMessage(string.Empty);
            controlErrorMessage.Add(propertyInfo.Name, errorMessages.ToList());
        }

        public virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }
            // The name is extracted only when a handler exists, so the expression walk costs
            // nothing without subscribers.
            var propertyName = GetPropertyName(propertyExpression);
            handler(this, new PropertyChangedEventArgs(propertyName));
        }


        public void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }
            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }
            // Accepts only a lambda whose body is a member access to a property, e.g. () => Id
            // gives "Id"; () => Id + 1 fails here, and a field access fails the next check.
            var body = propertyExpression.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("Invalid argument", "propertyExpression");
            }

            var property = (body.Member as PropertyInfo);
            if (property == null)
            {
                throw new ArgumentException("Argument is not a property", "propertyExpression");
            }

            return property.Name;
        }
    }
}
