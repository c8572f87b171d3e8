/*
 * Reports an IsRunning flag, a server timestamp and how many emails remain unsent.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.Models
{
    public class EmailStatus
    {
        public bool IsRunning { get; set; }
        public DateTime ServerDateTime { get; set; }
        public int UnsentEmails { get; set; }
    }
}
