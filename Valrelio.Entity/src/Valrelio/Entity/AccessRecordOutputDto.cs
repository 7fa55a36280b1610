/*
 * Output shape for one logged request, with its IP, user agent, URL, time, session and location
 * fields.
 */
using System;

namespace Valrelio.Entity
{
    public class AccessRecordOutputDto
    {
        public string? IP { get; set; }


        public string? UserAgent { get; set; }

        
        public string? Url { get; set; }

      
        public DateTime? CreateTime { get; set; }

        
        public string Session { get; set; }

        
        /// <summary>
        /// Defaults to an empty string, so a record built without it still holds a non-null value.
        /// </summary>
        public string Vti { get; set; } = "";

        
        public string? Country { get; set; }
        
        public string? ipLocation { get; set; }
    }
}
