/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that holds a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Facturas
{
    public class Estatus_Facturas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_FacturasPagingModel
    {
        public List<Estatus_Facturas> Estatus_Facturass { get; set; }
        public int RowCount { get; set; }
    }
}
