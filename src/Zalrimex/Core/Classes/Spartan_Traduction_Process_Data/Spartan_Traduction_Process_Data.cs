/*
 * Defines a record keyed by an int Clave that also carries two nullable ints, Object_Id and
 * Process. It also defines a wrapper pairing a list of these with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Process_Data
{
    public class Spartan_Traduction_Process_Data
    {
        [Key]
        public int Clave { get; set; }
        /// <summary>
        /// Nullable, so a record can exist with this left unset; readers must handle null rather
        /// than assume 0.
        /// </summary>
        public int? Object_Id { get; set; }
        public int? Process { get; set; }
    }

    public class Spartan_Traduction_Process_DataPagingModel
    {
        public List<Spartan_Traduction_Process_Data> Spartan_Traduction_Process_Datas { get; set; }
        public int RowCount { get; set; }
    }
}
