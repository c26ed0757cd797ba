using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Campos_para_Validar_Indicadores
{
    /// <summary>
    /// Configuracion_de_Indicadores references this type twice, once as the lower limit field and
    /// once as the upper limit field.
    /// </summary>
    public class Campos_para_Validar_Indicadores
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
    }

    public class Campos_para_Validar_IndicadoresPagingModel
    {
        public List<Campos_para_Validar_Indicadores> Campos_para_Validar_Indicadoress { get; set; }
        public int RowCount { get; set; }
    }
}
