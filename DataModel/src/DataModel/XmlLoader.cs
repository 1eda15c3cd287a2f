using System;
using System.ComponentModel;
using System.Xml.Linq;
using DataModel.Models;

namespace DataModel
{
    /// <summary>
    /// Loads initial data from an embedded XML resource. Each element below the root is an entity
    /// of DataModel.Models named by the element, and its attributes set the entity's properties.
    /// Entities are added in file order, so a new database numbers them in that order.
    /// </summary>
    public class XmlLoader
    {
        public void LoadFromXml(ScrutinusContext context, string resourceName)
        {
            using (var stream = typeof(XmlLoader).Assembly.GetManifestResourceStream(resourceName))
            {
                foreach (var element in XDocument.Load(stream).Root.Elements())
                {
                    var type = typeof(XmlLoader).Assembly.GetType("DataModel.Models." + element.Name.LocalName, true);
                    var entity = Activator.CreateInstance(type);
                    foreach (var attribute in element.Attributes())
                    {
                        var property = type.GetProperty(attribute.Name.LocalName);
                        var converter = TypeDescriptor.GetConverter(property.PropertyType);
                        property.SetValue(entity, converter.ConvertFromInvariantString(attribute.Value));
                    }

                    context.Set(type).Add(entity);
                }
            }
        }
    }
}
