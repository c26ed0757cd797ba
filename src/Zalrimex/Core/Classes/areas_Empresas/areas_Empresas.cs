/*
 * Defines a record keyed by int Clave with a string Nombre, and a paging model that carries a list
 * of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.areas_Empresas
{
    public class areas_Empresas
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
    }

    public class areas_EmpresasPagingModel
    {
        public List<areas_Empresas> areas_Empresass { get; set; }
        public int RowCount { get; set; }
    }
}
