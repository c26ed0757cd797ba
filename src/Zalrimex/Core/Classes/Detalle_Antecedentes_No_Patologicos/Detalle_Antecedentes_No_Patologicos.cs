using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Antecedentes_No_Patologicos
{
    public class Detalle_Antecedentes_No_Patologicos
    {
        [Key]
        public int Folio { get; set; }
        public int? Sustancia { get; set; }
        public Zalrimex.Core.Classes.Sustancias.Sustancias Sustancia_Sustancias { get; set; }
        public int? Frecuencia { get; set; }
        public Zalrimex.Core.Classes.Frecuencia_Sustancias.Frecuencia_Sustancias Frecuencia_Frecuencia_Sustancias { get; set; }
        /// <summary>
        /// Cantidad is text rather than a number, so its type enforces no unit or range.
        /// </summary>
        public string Cantidad { get; set; }
    }

    public class Detalle_Antecedentes_No_PatologicosPagingModel
    {
        public List<Detalle_Antecedentes_No_Patologicos> Detalle_Antecedentes_No_Patologicoss { get; set; }
        public int RowCount { get; set; }
    }
}
