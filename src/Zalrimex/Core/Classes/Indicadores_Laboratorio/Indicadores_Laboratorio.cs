/*
 * Entity row for a lab indicator name with its unit and lower and upper limits, all stored as
 * strings, so any comparison needs parsing first; a paging wrapper holds a list and a separate
 * RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Indicadores_Laboratorio
{
    public class Indicadores_Laboratorio
    {
        [Key]
        public int Folio { get; set; }
        public string Indicador { get; set; }
        public string Unidad_de_Medida { get; set; }
        public string Limite_inferior { get; set; }
        public string Limite_superior { get; set; }
    }

    public class Indicadores_LaboratorioPagingModel
    {
        public List<Indicadores_Laboratorio> Indicadores_Laboratorios { get; set; }
        public int RowCount { get; set; }
    }
}
