/*
 * Defines a record keyed by int Clave with Descripcion and Clave_Rol strings, and a paging model
 * that holds a list of them beside RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Vendedor
{
    public class Tipos_de_Vendedor
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Clave_Rol { get; set; }
    }

    public class Tipos_de_VendedorPagingModel
    {
        public List<Tipos_de_Vendedor> Tipos_de_Vendedors { get; set; }
        public int RowCount { get; set; }
    }
}
