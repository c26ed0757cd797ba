/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that holds a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Llamadas
{
    public class Estatus_Llamadas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_LlamadasPagingModel
    {
        public List<Estatus_Llamadas> Estatus_Llamadass { get; set; }
        public int RowCount { get; set; }
    }
}
