/*
 * Entity row recording a consultation result: a nullable date, an indicator key with its
 * Indicadores_Consultas object, result and interpretation text, and IMC values kept as strings; a
 * paging wrapper pairs a list of rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Resultados_Consultas
{
    public class Detalle_Resultados_Consultas
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Unlike the other references in this class, these two Pacientes properties have no
        /// nullable key field beside them.
        /// </summary>
        public Zalrimex.Core.Classes.Pacientes.Pacientes Folio_Pacientes { get; set; }
        public Zalrimex.Core.Classes.Pacientes.Pacientes Folio_Pacientes_Pacientes { get; set; }
        public DateTime? Fecha_de_Consulta { get; set; }
        public int? Indicador { get; set; }
        public Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas Indicador_Indicadores_Consultas { get; set; }
        public string Resultado { get; set; }
        public string Interpretacion { get; set; }
        public string IMC { get; set; }
        public string IMC_Pediatria { get; set; }
    }

    public class Detalle_Resultados_ConsultasPagingModel
    {
        public List<Detalle_Resultados_Consultas> Detalle_Resultados_Consultass { get; set; }
        public int RowCount { get; set; }
    }
}
