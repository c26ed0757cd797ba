using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Configuracion_del_Paciente
{
    public class Configuracion_del_Paciente
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        /// <summary>
        /// The time is a string kept apart from the DateTime? date, so combining the two means
        /// parsing the string.
        /// </summary>
        public string Hora_de_Registro { get; set; }
        public int? Usuario_Registrado { get; set; }
        /// <summary>
        /// This is the object for Usuario_Registrado, and nothing in this class links it to that
        /// id.
        /// </summary>
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_Registrado_Spartan_User { get; set; }
        public string Rol { get; set; }
        public string Token { get; set; }
        public string Android { get; set; }
        public string iOS { get; set; }
        public string Permite_notificaciones_por_email { get; set; }
        public string Permite_notificaciones_push { get; set; }
    }

    public class Configuracion_del_PacientePagingModel
    {
        public List<Configuracion_del_Paciente> Configuracion_del_Pacientes { get; set; }
        public int RowCount { get; set; }
    }
}
