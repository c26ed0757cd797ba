/*
 * Defines a record keyed by int Clave with Descripcion and Clave_Rol strings, plus a paging model
 * that pairs a list of these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Empresa
{
    public class Tipos_de_Empresa
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Clave_Rol { get; set; }
    }

    public class Tipos_de_EmpresaPagingModel
    {
        public List<Tipos_de_Empresa> Tipos_de_Empresas { get; set; }
        public int RowCount { get; set; }
    }
}
