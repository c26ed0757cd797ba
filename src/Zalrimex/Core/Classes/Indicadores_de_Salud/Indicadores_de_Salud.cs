/*
 * Entity row setting limit values for one Indicadores_Consultas indicator by a Sexo record and an
 * age span, with five named limit bands from Limite_bajo to Limite_extra_alto; a paging wrapper
 * holds a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Indicadores_de_Salud
{
    public class Indicadores_de_Salud
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public int? Indicador { get; set; }
        public Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas Indicador_Indicadores_Consultas { get; set; }
        public int? Sexo { get; set; }
        public Zalrimex.Core.Classes.Sexo.Sexo Sexo_Sexo { get; set; }
        /// <summary>
        /// Ages and limits are strings, so any range check must parse them, and their numeric order
        /// is not enforced here.
        /// </summary>
        public string Edad_minima { get; set; }
        public string Edad_maxima { get; set; }
        public string Limite_bajo { get; set; }
        public string Limite_normal { get; set; }
        public string Limite_alto { get; set; }
        public string Limite_muy_alto { get; set; }
        public string Limite_extra_alto { get; set; }
    }

    public class Indicadores_de_SaludPagingModel
    {
        public List<Indicadores_de_Salud> Indicadores_de_Saluds { get; set; }
        public int RowCount { get; set; }
    }
}
