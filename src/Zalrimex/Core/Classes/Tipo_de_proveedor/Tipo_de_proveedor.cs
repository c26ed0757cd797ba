/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model holding a
 * list of them and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_proveedor
{
    public class Tipo_de_proveedor
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_proveedorPagingModel
    {
        public List<Tipo_de_proveedor> Tipo_de_proveedors { get; set; }
        public int RowCount { get; set; }
    }
}
