/*
 * Splits a report at its first space: the word before it becomes the status, defaulting to input
 * when unrecognised, and the rest becomes the message.
 */
using System;

namespace ExperienceManager
{
    public enum Status { input, succeeded, started, failed };
    internal class StatusMessage : Message
    {
        public Status status { get; set; }


        public StatusMessage(string msg) : base(msg.Substring(msg.IndexOf(' ') + 1))
        {
            Status out_status;
            Enum.TryParse(msg.Substring(0, msg.IndexOf(' ')), out out_status);
            status = out_status;
        }
    }
}
