/*
 * Defines a record whose only property is an int [Key] IdTraductionDetail, plus a wrapper holding
 * a list of them and an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Traduction_Detail
{
    public class Spartan_Traduction_Detail
    {
        [Key]
        public int IdTraductionDetail { get; set; }
    }

    public class Spartan_Traduction_DetailPagingModel
    {
        public List<Spartan_Traduction_Detail> Spartan_Traduction_Details { get; set; }
        public int RowCount { get; set; }
    }
}
