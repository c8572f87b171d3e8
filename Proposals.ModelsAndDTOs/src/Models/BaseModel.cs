/*
 * Holds the 64-bit user authorization code that several request models inherit.
 */
using System;

namespace Proposals.ModelsAndDTOs.Models
{
    public class BaseModel  
    {
        public Int64 UserAuthorizationCode { get; set; }
    }
}
