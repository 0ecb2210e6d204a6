using System;

namespace BMS.Facade.Data
{
    /// <summary>
    /// An ADT act recorded in the back end.
    /// </summary>
    public class Act
    {
        public DateTime? CreationDate { get; set; }
    }
}
