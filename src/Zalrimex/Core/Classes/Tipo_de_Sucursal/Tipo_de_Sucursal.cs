/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model carrying a
 * list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Sucursal
{
    public class Tipo_de_Sucursal
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_SucursalPagingModel
    {
        public List<Tipo_de_Sucursal> Tipo_de_Sucursals { get; set; }
        public int RowCount { get; set; }
    }
}
