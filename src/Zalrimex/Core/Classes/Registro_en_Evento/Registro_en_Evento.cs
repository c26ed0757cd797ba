/*
 * Holds one event registration: who registered and when, the company, event, activity and schedule
 * detail it points to, event details such as dates and place, and the employee or relative's
 * personal data, with a paging wrapper. Each reference is a nullable integer id next to an object
 * of the referenced class. Nothing here keeps the id and the object in step, so code that changes
 * one must set or reload the other itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Registro_en_Evento
{
    public class Registro_en_Evento
    {
        /// <summary>
        /// KeyAttribute from DataAnnotations marks Folio as the primary key for any tool that reads
        /// these annotations.
        /// </summary>
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        /// <summary>
        /// The time is free text kept beside the nullable date, and no format is checked here.
        /// </summary>
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        public int? Empresa { get; set; }
        public Zalrimex.Core.Classes.Empresas.Empresas Empresa_Empresas { get; set; }
        public int? Evento { get; set; }
        public Zalrimex.Core.Classes.Eventos.Eventos Evento_Eventos { get; set; }
        public int? Actividades { get; set; }
        public Zalrimex.Core.Classes.Actividades_del_Evento.Actividades_del_Evento Actividades_Actividades_del_Evento { get; set; }
        public int? Lugares_disponibles { get; set; }
        public Zalrimex.Core.Classes.Detalle_Horarios_Actividad.Detalle_Horarios_Actividad Lugares_disponibles_Detalle_Horarios_Actividad { get; set; }
        public string Descripcion { get; set; }
        public DateTime? Fecha_inicio_del_Evento { get; set; }
        public DateTime? Fecha_fin_del_Evento { get; set; }
        public string Lugar { get; set; }
        public string Numero_de_Empleado { get; set; }
        public string Familiar_del_Empleado { get; set; }
        public string Nombre_Completo { get; set; }
        public int? Parentesco_con_el_Empleado { get; set; }
        public Zalrimex.Core.Classes.Parentescos_Empleados.Parentescos_Empleados Parentesco_con_el_Empleado_Parentescos_Empleados { get; set; }
        public int? Sexo { get; set; }
        public Zalrimex.Core.Classes.Sexo.Sexo Sexo_Sexo { get; set; }
        /// <summary>
        /// Age is a string, so any numeric comparison or range check needs parsing first.
        /// </summary>
        public string Edad { get; set; }
        public int? Estatus_de_la_Reservacion { get; set; }
        public Zalrimex.Core.Classes.Estatus_Reservaciones_Actividad.Estatus_Reservaciones_Actividad Estatus_de_la_Reservacion_Estatus_Reservaciones_Actividad { get; set; }
    }

    public class Registro_en_EventoPagingModel
    {
        public List<Registro_en_Evento> Registro_en_Eventos { get; set; }
        /// <summary>
        /// RowCount is an integer set by whoever fills the model, and nothing here ties it to
        /// Registro_en_Eventos.Count.
        /// </summary>
        public int RowCount { get; set; }
    }
}
