using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Business_Rule_Creation
{
    public class Business_Rule_Creation
    {
        /// <summary>
        /// This key is named differently from the Clave and Folio keys elsewhere, but it is marked
        /// [Key] in the same way.
        /// </summary>
        [Key]
        public int Key_Business_Rule_Creation { get; set; }
    }

    public class Business_Rule_CreationPagingModel
    {
        public List<Business_Rule_Creation> Business_Rule_Creations { get; set; }
        public int RowCount { get; set; }
    }
}
