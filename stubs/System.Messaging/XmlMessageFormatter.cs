// Stand-in for the MSMQ client class System.Messaging.XmlMessageFormatter: it writes a message
// body as XML. See MessageQueue.cs.
using System.IO;
using System.Xml.Serialization;

namespace System.Messaging
{
    public class XmlMessageFormatter
    {
        private readonly Type[] targetTypes;

        public XmlMessageFormatter(Type[] targetTypes)
        {
            this.targetTypes = targetTypes;
        }

        internal void Write(Stream stream, object obj)
        {
            new XmlSerializer(obj.GetType(), targetTypes).Serialize(stream, obj);
        }
    }
}
