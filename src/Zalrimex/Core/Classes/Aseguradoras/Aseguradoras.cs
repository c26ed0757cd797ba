using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Aseguradoras
{
    public class Aseguradoras
    {
        /// <summary>
        /// Folio is the primary key, so it must be unique among Aseguradoras rows.
        /// </summary>
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
    }

    public class AseguradorasPagingModel
    {
        public List<Aseguradoras> Aseguradorass { get; set; }
        public int RowCount { get; set; }
    }
}
