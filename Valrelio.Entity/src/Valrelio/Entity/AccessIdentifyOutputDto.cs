/*
 * Output shape for a verification code tied to an IP, with its creation, invalid and verify times,
 * country and status; every field is nullable.
 */
using System;

namespace Valrelio.Entity
{
    public class AccessIdentifyOutputDto
    {
        
        public string? IP { get; set; }

        
        public string? VerifyCode { get; set; }

        
        public DateTime? CreateTime { get; set; }

        
        public DateTime? InvalidTime { get; set; }

        public DateTime? VerifyTime { get; set; }

        public string? Country { get; set; }

        public bool? Status { get; set; }
    }
}
