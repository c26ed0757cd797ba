/*
 * Lookup row of a Clave key and a Descripcion text, with a paging wrapper that carries a list of
 * rows and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estado_Civil
{
    public class Estado_Civil
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estado_CivilPagingModel
    {
        public List<Estado_Civil> Estado_Civils { get; set; }
        public int RowCount { get; set; }
    }
}
