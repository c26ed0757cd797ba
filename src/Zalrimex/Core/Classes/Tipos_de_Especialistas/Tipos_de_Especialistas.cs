/*
 * Defines a record keyed by int Clave with Descripcion and Clave_Rol strings, plus a paging model
 * that returns a list of these records and an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Especialistas
{
    public class Tipos_de_Especialistas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Clave_Rol { get; set; }
    }

    public class Tipos_de_EspecialistasPagingModel
    {
        public List<Tipos_de_Especialistas> Tipos_de_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
