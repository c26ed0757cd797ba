using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Examenes_Laboratorio
{
    public class Detalle_Examenes_Laboratorio
    {
        [Key]
        public int Folio { get; set; }
        public int? Indicador { get; set; }
        public Zalrimex.Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio Indicador_Indicadores_Laboratorio { get; set; }
        /// <summary>
        /// The result and the interval are both strings, so checking a result against the interval
        /// means parsing each one.
        /// </summary>
        public string Resultado { get; set; }
        public string Unidad { get; set; }
        public string Intervalo_de_Referencia { get; set; }
        public DateTime? Fecha_de_Resultado { get; set; }
        public string Estatus_Indicador { get; set; }
    }

    public class Detalle_Examenes_LaboratorioPagingModel
    {
        public List<Detalle_Examenes_Laboratorio> Detalle_Examenes_Laboratorios { get; set; }
        public int RowCount { get; set; }
    }
}
