/*
 * Plain log record: level, time stamp, message and stack trace, with no change notification.
 */
using System;

namespace DataModel.Models
{
    public class LogEntry
    {
        public int Id { get; set; }
        public LogLevel LogLevel { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}
