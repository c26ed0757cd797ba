using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Caracteristicas_platillo
{
    public class Caracteristicas_platillo
    {
        [Key]
        public int Folio { get; set; }
        public string Caracteristicas { get; set; }
    }

    public class Caracteristicas_platilloPagingModel
    {
        /// <summary>
        /// The list property is named as the class name plus an s, the same pattern the other
        /// paging models here follow.
        /// </summary>
        public List<Caracteristicas_platillo> Caracteristicas_platillos { get; set; }
        public int RowCount { get; set; }
    }
}
