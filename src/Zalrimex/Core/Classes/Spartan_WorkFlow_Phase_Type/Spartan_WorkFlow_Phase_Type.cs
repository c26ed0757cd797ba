/*
 * Defines a record keyed by a short Phase_TypeId, which limits key values to 32767, and a paging
 * model pairing a list of these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Phase_Type
{
    public class Spartan_WorkFlow_Phase_Type
    {
        [Key]
        public short Phase_TypeId { get; set; }
    }

    public class Spartan_WorkFlow_Phase_TypePagingModel
    {
        public List<Spartan_WorkFlow_Phase_Type> Spartan_WorkFlow_Phase_Types { get; set; }
        public int RowCount { get; set; }
    }
}
