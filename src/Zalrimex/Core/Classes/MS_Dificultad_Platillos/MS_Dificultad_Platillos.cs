/*
 * Links a Folio-keyed row to a Dificultad_de_platillos record through a key and object pair, and
 * also stores a bare Platillo integer with no matching object; a paging wrapper adds a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Dificultad_Platillos
{
    public class MS_Dificultad_Platillos
    {
        [Key]
        public int Folio { get; set; }
        public int? Dificultad { get; set; }
        public Zalrimex.Core.Classes.Dificultad_de_platillos.Dificultad_de_platillos Dificultad_Dificultad_de_platillos { get; set; }
        public int? Platillo { get; set; }
    }

    public class MS_Dificultad_PlatillosPagingModel
    {
        public List<MS_Dificultad_Platillos> MS_Dificultad_Platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
