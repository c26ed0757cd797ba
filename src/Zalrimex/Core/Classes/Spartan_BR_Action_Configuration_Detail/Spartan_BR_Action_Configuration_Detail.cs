/*
 * Declares only an integer ActionConfigurationId primary key and no other data, plus a paging
 * model that pairs a list of rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Action_Configuration_Detail
{
    public class Spartan_BR_Action_Configuration_Detail
    {
        [Key]
        public int ActionConfigurationId { get; set; }
    }

    public class Spartan_BR_Action_Configuration_DetailPagingModel
    {
        public List<Spartan_BR_Action_Configuration_Detail> Spartan_BR_Action_Configuration_Details { get; set; }
        public int RowCount { get; set; }
    }
}
