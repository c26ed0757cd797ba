/*
 * Describes a routine: its registration date, time and registering user, its type, difficulty, sex
 * and status, and text for name, description, instructions and main and alternate equipment. Each
 * lookup is a nullable id paired with an object of the referenced class, and setting one side
 * leaves the other unchanged. A paging model wraps a list of routines with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Rutinas
{
    public class Rutinas
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        /// <summary>
        /// The registration time is text beside the nullable date, and no format is enforced here.
        /// </summary>
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        public int? Tipo_de_Rutina { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Ejercicio_Rutina.Tipo_de_Ejercicio_Rutina Tipo_de_Rutina_Tipo_de_Ejercicio_Rutina { get; set; }
        public int? Nivel_de_dificultad { get; set; }
        public Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad Nivel_de_dificultad_Nivel_de_dificultad { get; set; }
        public int? Sexo { get; set; }
        public Zalrimex.Core.Classes.Sexo.Sexo Sexo_Sexo { get; set; }
        public string Nombre_de_la_Rutina { get; set; }
        public string Descripcion { get; set; }
        public string Instrucciones { get; set; }
        public string Equipamiento { get; set; }
        public string Equipamiento_alterno { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
    }

    public class RutinasPagingModel
    {
        public List<Rutinas> Rutinass { get; set; }
        public int RowCount { get; set; }
    }
}
