/*
 * Holds a named pediatric age range, with minimum and maximum ages as strings, optionally tied to
 * a Categorias_de_platillos record and a Padecimientos record, each kept as a key plus an object;
 * a paging wrapper adds a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Rangos_de_Pediatria_para_Platillos
{
    public class Rangos_de_Pediatria_para_Platillos
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre_del_Rango { get; set; }
        /// <summary>
        /// Both ages are text, so parse them before range checks; as strings, "10" sorts before
        /// "9".
        /// </summary>
        public string Edad_minima { get; set; }
        public string Edad_maxima { get; set; }
        public int? Categoria_del_Platillo { get; set; }
        public Zalrimex.Core.Classes.Categorias_de_platillos.Categorias_de_platillos Categoria_del_Platillo_Categorias_de_platillos { get; set; }
        public int? Padecimiento { get; set; }
        public Zalrimex.Core.Classes.Padecimientos.Padecimientos Padecimiento_Padecimientos { get; set; }
    }

    public class Rangos_de_Pediatria_para_PlatillosPagingModel
    {
        public List<Rangos_de_Pediatria_para_Platillos> Rangos_de_Pediatria_para_Platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
