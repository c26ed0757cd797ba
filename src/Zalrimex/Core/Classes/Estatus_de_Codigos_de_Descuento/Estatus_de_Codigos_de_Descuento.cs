/*
 * Lookup row keyed by Folio rather than Clave, with its text in a Nombre column, plus a paging
 * wrapper holding a list of rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_de_Codigos_de_Descuento
{
    public class Estatus_de_Codigos_de_Descuento
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
    }

    public class Estatus_de_Codigos_de_DescuentoPagingModel
    {
        public List<Estatus_de_Codigos_de_Descuento> Estatus_de_Codigos_de_Descuentos { get; set; }
        public int RowCount { get; set; }
    }
}
