/*
 * Holds only a Folio key, plus a paging wrapper; Planes_Alimenticios references this type through
 * its Paciente field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Pacientes
{
    public class Pacientes
    {
        [Key]
        public int Folio { get; set; }
    }

    public class PacientesPagingModel
    {
        public List<Pacientes> Pacientess { get; set; }
        public int RowCount { get; set; }
    }
}
