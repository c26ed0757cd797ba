/*
 * Entity row tying quantity, unit and portion text to an Ingredientes record, plus a paging
 * wrapper that holds a list of rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Platillos
{
    public class Detalle_Platillos
    {
        [Key]
        public int Folio { get; set; }
        public string Cantidad { get; set; }
        public string Unidad { get; set; }
        /// <summary>
        /// Nullable key of the referenced ingredient; the Ingrediente_Ingredientes object below is
        /// a separate property, so setting one does not set the other.
        /// </summary>
        public int? Ingrediente { get; set; }
        public Zalrimex.Core.Classes.Ingredientes.Ingredientes Ingrediente_Ingredientes { get; set; }
        public string Unidad_SMAE { get; set; }
        public string Porciones { get; set; }
        public string Texto_para_mostrar { get; set; }
    }

    public class Detalle_PlatillosPagingModel
    {
        public List<Detalle_Platillos> Detalle_Platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
