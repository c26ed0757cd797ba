/*
 * Only an integer ActionId key is declared here, with a paging model holding a list of actions and
 * a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Action
{
    public class Spartan_BR_Action
    {
        [Key]
        public int ActionId { get; set; }
    }

    public class Spartan_BR_ActionPagingModel
    {
        public List<Spartan_BR_Action> Spartan_BR_Actions { get; set; }
        public int RowCount { get; set; }
    }
}
