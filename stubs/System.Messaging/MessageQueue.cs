// Stand-in for the MSMQ client class System.Messaging.MessageQueue, which NuGet does not serve and
// which does not run off Windows. It keeps each queue as a folder and writes every message sent
// into it as its own XML file, numbered in send order. The device server that reads the queue is
// not rebuilt: the files are what it would receive.
using System.IO;
using System.Linq;

namespace System.Messaging
{
    public class MessageQueue
    {
        /// <summary>
        /// Environment variable naming the folder that holds the queue folders; when it is unset,
        /// the folder MessageQueues under the temp folder is used.
        /// </summary>
        public const string RootVariable = "MESSAGE_QUEUE_ROOT";

        private readonly string folder;

        /// <summary>
        /// A path such as ".\private$\TPS.eJudge.out" names the queue TPS.eJudge.out.
        /// </summary>
        public MessageQueue(string path)
        {
            var root = Environment.GetEnvironmentVariable(RootVariable);
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "MessageQueues");
            }

            folder = Path.Combine(root, path.Split('\\').Last());
        }

        public XmlMessageFormatter Formatter { get; set; }

        /// <summary>
        /// Writes the message into the queue folder as the file after the last one, serialized by
        /// the formatter.
        /// </summary>
        public void Send(object obj)
        {
            Directory.CreateDirectory(folder);
            var last = Directory.GetFiles(folder, "*.xml")
                                .Select(f => long.TryParse(Path.GetFileNameWithoutExtension(f), out var n) ? n : 0)
                                .DefaultIfEmpty(0)
                                .Max();
            using (var stream = new FileStream(Path.Combine(folder, $"{last + 1:D8}.xml"), FileMode.CreateNew))
            {
                Formatter.Write(stream, obj);
            }
        }
    }
}
