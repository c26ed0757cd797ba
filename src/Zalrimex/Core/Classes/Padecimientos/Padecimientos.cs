/*
 * Holds a Clave-keyed condition with a description, an optional Categorias_de_platillos link kept
 * as both key and object, and two flags stored as strings, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Padecimientos
{
    public class Padecimientos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public int? Categoria_para_Platillos { get; set; }
        public Zalrimex.Core.Classes.Categorias_de_platillos.Categorias_de_platillos Categoria_para_Platillos_Categorias_de_platillos { get; set; }
        public string Visible_para_el_Paciente { get; set; }
        public string Aplica_a_Pediatria { get; set; }
    }

    public class PadecimientosPagingModel
    {
        public List<Padecimientos> Padecimientoss { get; set; }
        public int RowCount { get; set; }
    }
}
