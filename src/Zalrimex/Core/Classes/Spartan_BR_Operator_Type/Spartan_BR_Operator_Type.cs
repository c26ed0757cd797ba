/*
 * Only an integer OperatorTypeId primary key is declared, alongside a paging model that holds a
 * list of these rows and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_BR_Operator_Type
{
    public class Spartan_BR_Operator_Type
    {
        [Key]
        public int OperatorTypeId { get; set; }
    }

    public class Spartan_BR_Operator_TypePagingModel
    {
        public List<Spartan_BR_Operator_Type> Spartan_BR_Operator_Types { get; set; }
        public int RowCount { get; set; }
    }
}
