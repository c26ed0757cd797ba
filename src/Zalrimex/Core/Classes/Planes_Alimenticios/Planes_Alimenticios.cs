/*
 * Holds a Folio-keyed plan record with its registration stamp and registering Spartan_User, start
 * and end dates, a week value as text, and optional Pacientes and Estatus links, each kept as a
 * key plus an object; a paging wrapper adds a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Planes_Alimenticios
{
    public class Planes_Alimenticios
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        /// <summary>
        /// Nothing in this class checks that the start date falls before the end date, and either
        /// date may be null.
        /// </summary>
        public DateTime? Fecha_inicio_del_Plan { get; set; }
        public DateTime? Fecha_fin_del_Plan { get; set; }
        public string Semana { get; set; }
        public int? Paciente { get; set; }
        public Zalrimex.Core.Classes.Pacientes.Pacientes Paciente_Pacientes { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
    }

    public class Planes_AlimenticiosPagingModel
    {
        public List<Planes_Alimenticios> Planes_Alimenticioss { get; set; }
        public int RowCount { get; set; }
    }
}
