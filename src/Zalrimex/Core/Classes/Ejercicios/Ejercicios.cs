/*
 * Entity row for one exercise: registration date and time, the registering Spartan_User, name and
 * description, image and video files, a focus type and a status, each reference a nullable key
 * beside its navigation object; a paging wrapper holds a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Ejercicios
{
    public class Ejercicios
    {
        [Key]
        public int Clave { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        /// <summary>
        /// The registration time is a string kept apart from the nullable date, so the two are
        /// never combined into one DateTime here.
        /// </summary>
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        public string Nombre_del_Ejercicio { get; set; }
        public string Descripcion_del_Ejercicio { get; set; }
        public int? Imagen { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Imagen_Zalrimex_File { get; set; }
        public int? Video { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Video_Zalrimex_File { get; set; }
        public int? Enfoque_del_Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Enfoque_del_Ejercicio.Tipo_de_Enfoque_del_Ejercicio Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
    }

    public class EjerciciosPagingModel
    {
        public List<Ejercicios> Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
