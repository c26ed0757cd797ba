/*
 * Lookup row of a Clave key and a Nombre text that Detalle_Resultados_Consultas and
 * Indicadores_de_Salud point to through their Indicador keys, plus a paging wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Indicadores_Consultas
{
    public class Indicadores_Consultas
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
    }

    public class Indicadores_ConsultasPagingModel
    {
        public List<Indicadores_Consultas> Indicadores_Consultass { get; set; }
        public int RowCount { get; set; }
    }
}
