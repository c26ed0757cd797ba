/*
 * Only an integer Control_Type_Id primary key is declared, with a paging model holding a list of
 * these rows and a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Control_Type
{
    public class Spartan_Control_Type
    {
        [Key]
        public int Control_Type_Id { get; set; }
    }

    public class Spartan_Control_TypePagingModel
    {
        public List<Spartan_Control_Type> Spartan_Control_Types { get; set; }
        public int RowCount { get; set; }
    }
}
