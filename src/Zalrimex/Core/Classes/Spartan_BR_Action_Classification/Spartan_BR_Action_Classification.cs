/*
 * Holds just a ClassificationId key typed as short, limiting ids to -32768 through 32767, plus a
 * paging model carrying a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Action_Classification
{
    public class Spartan_BR_Action_Classification
    {
        [Key]
        public short ClassificationId { get; set; }
    }

    public class Spartan_BR_Action_ClassificationPagingModel
    {
        public List<Spartan_BR_Action_Classification> Spartan_BR_Action_Classifications { get; set; }
        public int RowCount { get; set; }
    }
}
