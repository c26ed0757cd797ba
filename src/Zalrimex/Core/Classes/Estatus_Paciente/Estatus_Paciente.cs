/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that holds a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Paciente
{
    public class Estatus_Paciente
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_PacientePagingModel
    {
        public List<Estatus_Paciente> Estatus_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
