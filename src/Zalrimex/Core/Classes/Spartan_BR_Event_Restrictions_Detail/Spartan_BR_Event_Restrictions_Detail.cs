/*
 * Declares only an integer RestrictionId primary key with no other data, plus a paging model
 * pairing a list of these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Event_Restrictions_Detail
{
    public class Spartan_BR_Event_Restrictions_Detail
    {
        [Key]
        public int RestrictionId { get; set; }
    }

    public class Spartan_BR_Event_Restrictions_DetailPagingModel
    {
        public List<Spartan_BR_Event_Restrictions_Detail> Spartan_BR_Event_Restrictions_Details { get; set; }
        public int RowCount { get; set; }
    }
}
