/*
 * Holds a band for body-fat percentage readings, bounded both by an age range and by a value range
 * and optionally tied to a Sexo record, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Interpretacion_de_porcentaje_de_grasa_corporal
{
    public class Interpretacion_de_porcentaje_de_grasa_corporal
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public int? Sexo { get; set; }
        public Zalrimex.Core.Classes.Sexo.Sexo Sexo_Sexo { get; set; }
        /// <summary>
        /// The age limits and the value limits are all strings, so a lookup must parse them before
        /// matching a person's age or reading.
        /// </summary>
        public string Limite_inferior_Edad { get; set; }
        public string Limite_superior_Edad { get; set; }
        public string Limite_inferior { get; set; }
        public string Limite_superior { get; set; }
    }

    public class Interpretacion_de_porcentaje_de_grasa_corporalPagingModel
    {
        public List<Interpretacion_de_porcentaje_de_grasa_corporal> Interpretacion_de_porcentaje_de_grasa_corporals { get; set; }
        public int RowCount { get; set; }
    }
}
