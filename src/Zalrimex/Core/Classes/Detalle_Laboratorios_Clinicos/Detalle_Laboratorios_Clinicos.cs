using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Laboratorios_Clinicos
{
    public class Detalle_Laboratorios_Clinicos
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Employee numbers are strings, so any leading zeros are kept and no numeric range
        /// applies.
        /// </summary>
        public string Numero_de_Empleado_Titular { get; set; }
        public string Nombre_Completo { get; set; }
        public string Familiar_del_Empleado { get; set; }
        public string Numero_de_Empleado_Beneficiario { get; set; }
        public int? Indicador { get; set; }
        public Zalrimex.Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio Indicador_Indicadores_Laboratorio { get; set; }
        public string Resultado { get; set; }
        public string Unidad { get; set; }
        public string Intervalo_de_referencia { get; set; }
        public DateTime? Fecha_de_Resultado { get; set; }
        public string Estatus_Indicador { get; set; }
    }

    public class Detalle_Laboratorios_ClinicosPagingModel
    {
        public List<Detalle_Laboratorios_Clinicos> Detalle_Laboratorios_Clinicoss { get; set; }
        public int RowCount { get; set; }
    }
}
