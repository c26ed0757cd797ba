using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Dashboard_Status
{
    public class Dashboard_Status
    {
        /// <summary>
        /// The key is a short, so ids must stay within -32768 to 32767.
        /// </summary>
        [Key]
        public short Status_Id { get; set; }
        public string Description { get; set; }
    }

    public class Dashboard_StatusPagingModel
    {
        public List<Dashboard_Status> Dashboard_Statuss { get; set; }
        public int RowCount { get; set; }
    }
}
