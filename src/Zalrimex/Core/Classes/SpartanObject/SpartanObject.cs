/*
 * Only an integer Object_Id primary key is declared, alongside a paging model that holds a list of
 * these objects and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.SpartanObject
{
    public class SpartanObject
    {
        [Key]
        public int Object_Id { get; set; }
    }

    public class SpartanObjectPagingModel
    {
        public List<SpartanObject> SpartanObjects { get; set; }
        public int RowCount { get; set; }
    }
}
