/*
 * Defines a record carrying only the int Matrix_of_StatesId key, and a paging model whose
 * Spartan_WorkFlow_Matrix_of_Statess list is returned together with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_WorkFlow_Matrix_of_States
{
    public class Spartan_WorkFlow_Matrix_of_States
    {
        [Key]
        public int Matrix_of_StatesId { get; set; }
    }

    public class Spartan_WorkFlow_Matrix_of_StatesPagingModel
    {
        public List<Spartan_WorkFlow_Matrix_of_States> Spartan_WorkFlow_Matrix_of_Statess { get; set; }
        public int RowCount { get; set; }
    }
}
