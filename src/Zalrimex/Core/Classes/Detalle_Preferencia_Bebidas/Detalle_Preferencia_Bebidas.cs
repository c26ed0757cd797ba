/*
 * Entity row pairing a Bebidas record with a Rango_Consumo_Bebidas record, plus a paging wrapper
 * that holds a list of rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Preferencia_Bebidas
{
    public class Detalle_Preferencia_Bebidas
    {
        [Key]
        public int Folio { get; set; }
        public int? Bebida { get; set; }
        public Zalrimex.Core.Classes.Bebidas.Bebidas Bebida_Bebidas { get; set; }
        /// <summary>
        /// Cantidad pairs with the Rango_Consumo_Bebidas object below, in the same key-plus-object
        /// pattern as Bebida, so it is a reference and not a plain number.
        /// </summary>
        public int? Cantidad { get; set; }
        public Zalrimex.Core.Classes.Rango_Consumo_Bebidas.Rango_Consumo_Bebidas Cantidad_Rango_Consumo_Bebidas { get; set; }
    }

    public class Detalle_Preferencia_BebidasPagingModel
    {
        public List<Detalle_Preferencia_Bebidas> Detalle_Preferencia_Bebidass { get; set; }
        public int RowCount { get; set; }
    }
}
