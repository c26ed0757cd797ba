/*
 * Only an integer ParameterTypeId primary key is declared, alongside a paging model that holds a
 * list of these rows and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Action_Param_Type
{
    public class Spartan_BR_Action_Param_Type
    {
        [Key]
        public int ParameterTypeId { get; set; }
    }

    public class Spartan_BR_Action_Param_TypePagingModel
    {
        public List<Spartan_BR_Action_Param_Type> Spartan_BR_Action_Param_Types { get; set; }
        public int RowCount { get; set; }
    }
}
