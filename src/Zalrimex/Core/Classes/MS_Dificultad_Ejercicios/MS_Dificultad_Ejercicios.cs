/*
 * Links a Folio-keyed row to one Nivel_de_dificultad record, whose Folio the nullable
 * Nivel_de_Dificultad holds, next to that record's object; a paging wrapper adds a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Dificultad_Ejercicios
{
    public class MS_Dificultad_Ejercicios
    {
        [Key]
        public int Folio { get; set; }
        public int? Nivel_de_Dificultad { get; set; }
        public Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad Nivel_de_Dificultad_Nivel_de_dificultad { get; set; }
    }

    public class MS_Dificultad_EjerciciosPagingModel
    {
        public List<MS_Dificultad_Ejercicios> MS_Dificultad_Ejercicioss { get; set; }
        public int RowCount { get; set; }
    }
}
