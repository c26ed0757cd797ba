/*
 * Holds only a Folio primary key with no other data, plus a paging model that pairs a list of
 * these rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Secuencia_de_Ejercicios_en_Rutinas
{
    public class Secuencia_de_Ejercicios_en_Rutinas
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Secuencia_de_Ejercicios_en_RutinasPagingModel
    {
        public List<Secuencia_de_Ejercicios_en_Rutinas> Secuencia_de_Ejercicios_en_Rutinass { get; set; }
        public int RowCount { get; set; }
    }
}
