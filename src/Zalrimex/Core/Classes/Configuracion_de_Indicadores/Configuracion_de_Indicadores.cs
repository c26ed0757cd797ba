using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Configuracion_de_Indicadores
{
    public class Configuracion_de_Indicadores
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public int? Indicador { get; set; }
        public Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas Indicador_Indicadores_Consultas { get; set; }
        public string Valida_sexo { get; set; }
        public string Valida_edad { get; set; }
        /// <summary>
        /// Each limit's operator id and field id are both nullable, so either limit can be left
        /// undefined.
        /// </summary>
        public int? Operador_Limite_Inferior { get; set; }
        public Zalrimex.Core.Classes.Operadores.Operadores Operador_Limite_Inferior_Operadores { get; set; }
        public int? Campo_Limite_Inferior { get; set; }
        public Zalrimex.Core.Classes.Campos_para_Validar_Indicadores.Campos_para_Validar_Indicadores Campo_Limite_Inferior_Campos_para_Validar_Indicadores { get; set; }
        /// <summary>
        /// The upper limit reuses the same two types as the lower limit, so only the property names
        /// tell the two sides apart.
        /// </summary>
        public int? Operador_Limite_Superior { get; set; }
        public Zalrimex.Core.Classes.Operadores.Operadores Operador_Limite_Superior_Operadores { get; set; }
        public int? Campo_Limite_Superior { get; set; }
        public Zalrimex.Core.Classes.Campos_para_Validar_Indicadores.Campos_para_Validar_Indicadores Campo_Limite_Superior_Campos_para_Validar_Indicadores { get; set; }
    }

    public class Configuracion_de_IndicadoresPagingModel
    {
        public List<Configuracion_de_Indicadores> Configuracion_de_Indicadoress { get; set; }
        public int RowCount { get; set; }
    }
}
