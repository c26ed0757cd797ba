/*
 * Defines a record keyed by int Clave with Descripcion and Clave_Rol strings, and a paging model
 * listing these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_Paciente
{
    public class Tipo_Paciente
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Clave_Rol { get; set; }
    }

    public class Tipo_PacientePagingModel
    {
        public List<Tipo_Paciente> Tipo_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
