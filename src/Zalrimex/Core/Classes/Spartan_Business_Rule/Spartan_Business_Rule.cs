/*
 * Only an integer BusinessRuleId primary key is declared, alongside a paging model that holds a
 * list of these rules and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Business_Rule
{
    public class Spartan_Business_Rule
    {
        [Key]
        public int BusinessRuleId { get; set; }
    }

    public class Spartan_Business_RulePagingModel
    {
        public List<Spartan_Business_Rule> Spartan_Business_Rules { get; set; }
        public int RowCount { get; set; }
    }
}
