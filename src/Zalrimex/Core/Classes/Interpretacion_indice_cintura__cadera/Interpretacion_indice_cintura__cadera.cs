/*
 * Holds a named interpretation keyed by Folio that may be tied to a Sexo record and has a single
 * cut-off point instead of lower and upper limits, plus a paging wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Interpretacion_indice_cintura__cadera
{
    public class Interpretacion_indice_cintura__cadera
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public int? Sexo { get; set; }
        public Zalrimex.Core.Classes.Sexo.Sexo Sexo_Sexo { get; set; }
        /// <summary>
        /// The cut-off is stored as a string, so parse it before comparing a measured ratio against
        /// it.
        /// </summary>
        public string Punto_de_corte { get; set; }
    }

    public class Interpretacion_indice_cintura__caderaPagingModel
    {
        public List<Interpretacion_indice_cintura__cadera> Interpretacion_indice_cintura__caderas { get; set; }
        public int RowCount { get; set; }
    }
}
