/*
 * Defines a record keyed by a short Method_Classification_Id, spelled differently from the class
 * name, and a wrapper listing such records with a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Spartan_Method_Clasification
{
    public class Spartan_Method_Clasification
    {
        [Key]
        public short Method_Classification_Id { get; set; }
    }

    public class Spartan_Method_ClasificationPagingModel
    {
        public List<Spartan_Method_Clasification> Spartan_Method_Clasifications { get; set; }
        public int RowCount { get; set; }
    }
}
