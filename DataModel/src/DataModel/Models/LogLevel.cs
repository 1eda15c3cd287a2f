/*
 * Five log levels, numbered 0 to 4 in order from Error to Verbos.
 */
using NLog;

namespace DataModel.Models
{
    public enum LogLevel { Error, Warning, Info, Debug, Verbos };
}
