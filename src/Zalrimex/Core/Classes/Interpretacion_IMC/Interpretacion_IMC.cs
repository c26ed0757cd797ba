/*
 * Holds a named interpretation band with its lower and upper limits, and a paging wrapper for one
 * page of bands plus a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Interpretacion_IMC
{
    public class Interpretacion_IMC
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Both limits are strings, so parse them before comparing; as text, "10" sorts before "9".
        /// </summary>
        public string Limite_inferior { get; set; }
        public string Limite_superior { get; set; }
    }

    public class Interpretacion_IMCPagingModel
    {
        public List<Interpretacion_IMC> Interpretacion_IMCs { get; set; }
        public int RowCount { get; set; }
    }
}
