using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Antiguedad_Ejercicios
{
    public class Antiguedad_Ejercicios
    {
        /// <summary>
        /// [Key] marks Clave as the entity's key for any tool that reads DataAnnotations.
        /// </summary>
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Antiguedad_EjerciciosPagingModel
    {
        public List<Antiguedad_Ejercicios> Antiguedad_Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
