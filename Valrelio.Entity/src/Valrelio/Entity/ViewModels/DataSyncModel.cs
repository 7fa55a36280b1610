/*
 * Holds one data sync request: a request type, a sign string, a time string, the type's name and
 * the data as a string.
 */
using System;

namespace Valrelio.Entity.ViewModels
{
    public class DataSyncModel
    {
        /// <summary>
        /// RequestType starts at 0 and every string starts empty, so no property is null unless set
        /// to null.
        /// </summary>
        public int RequestType { get; set; } = default(int);
        public string Sign { get; set; } = string.Empty;
        public string TimeSpan { get; set; } = string.Empty;
        public string RequestTypeName { get; set; } = string.Empty;
        public string Data { get; set; } = string.Empty;
    }
}
