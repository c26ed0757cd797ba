/*
 * Holds a Folio-keyed record stamped with a registration date, a separate text time and the
 * registering Spartan_User, and links a second Spartan_User as Paciente; a paging wrapper adds a
 * row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Metodos_de_Pago_Paciente
{
    public class Metodos_de_Pago_Paciente
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        /// <summary>
        /// Both users point at Spartan_User, so each key has its own navigation property and
        /// neither can stand in for the other.
        /// </summary>
        public int? Paciente { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Paciente_Spartan_User { get; set; }
    }

    public class Metodos_de_Pago_PacientePagingModel
    {
        public List<Metodos_de_Pago_Paciente> Metodos_de_Pago_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
