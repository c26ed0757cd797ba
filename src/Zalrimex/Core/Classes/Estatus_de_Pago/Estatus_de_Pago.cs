/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that holds a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_de_Pago
{
    public class Estatus_de_Pago
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_de_PagoPagingModel
    {
        public List<Estatus_de_Pago> Estatus_de_Pagos { get; set; }
        public int RowCount { get; set; }
    }
}
