/*
 * Defines a record keyed by int Clave with a Descripcion, plus a nullable int
 * Categoria_para_Platillos next to a Categorias_de_platillos object, and a paging model listing
 * records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Dieta
{
    public class Tipo_de_Dieta
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public int? Categoria_para_Platillos { get; set; }
        /// <summary>
        /// Holds its own value apart from the nullable id, so the two can differ.
        /// </summary>
        public Zalrimex.Core.Classes.Categorias_de_platillos.Categorias_de_platillos Categoria_para_Platillos_Categorias_de_platillos { get; set; }
    }

    public class Tipo_de_DietaPagingModel
    {
        public List<Tipo_de_Dieta> Tipo_de_Dietas { get; set; }
        public int RowCount { get; set; }
    }
}
