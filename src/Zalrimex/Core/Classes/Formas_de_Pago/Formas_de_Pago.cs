/*
 * Lookup row of a Clave key and a Nombre text, plus a paging wrapper that holds a list of rows and
 * a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Formas_de_Pago
{
    public class Formas_de_Pago
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
    }

    public class Formas_de_PagoPagingModel
    {
        public List<Formas_de_Pago> Formas_de_Pagos { get; set; }
        public int RowCount { get; set; }
    }
}
