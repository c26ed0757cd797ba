/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that carries a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estado_de_Animo
{
    public class Estado_de_Animo
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estado_de_AnimoPagingModel
    {
        public List<Estado_de_Animo> Estado_de_Animos { get; set; }
        public int RowCount { get; set; }
    }
}
