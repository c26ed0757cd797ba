/*
 * Entity row for an ingredient: an Es_un_ingrediente_de_SMAE text flag, classification and
 * subgroup keys, names, an image file, suggested quantity in two string forms, a unit, the
 * Peso_bruto_redondeado_g and Peso_neto_g weights as text, and a status. Each reference is a
 * nullable key beside its navigation object, and a paging wrapper holds a list and a separate
 * RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Ingredientes
{
    public class Ingredientes
    {
        [Key]
        public int Clave { get; set; }
        public string Es_un_ingrediente_de_SMAE { get; set; }
        public int? Clasificacion { get; set; }
        public Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes Clasificacion_Clasificacion_Ingredientes { get; set; }
        public int? Subgrupo { get; set; }
        public Zalrimex.Core.Classes.Subgrupos_Ingredientes.Subgrupos_Ingredientes Subgrupo_Subgrupos_Ingredientes { get; set; }
        public string Nombre_Ingrediente { get; set; }
        public string Ingrediente { get; set; }
        public int? Imagen { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Imagen_Zalrimex_File { get; set; }
        /// <summary>
        /// Cantidad_sugerida and Cantidad_Sugerida_Decimal are separate strings, and nothing here
        /// keeps them consistent with each other.
        /// </summary>
        public string Cantidad_sugerida { get; set; }
        public string Cantidad_Sugerida_Decimal { get; set; }
        public int? Unidad { get; set; }
        public Zalrimex.Core.Classes.Unidades_de_Medida.Unidades_de_Medida Unidad_Unidades_de_Medida { get; set; }
        public string Peso_bruto_redondeado_g { get; set; }
        public string Peso_neto_g { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus_Ingredientes.Estatus_Ingredientes Estatus_Estatus_Ingredientes { get; set; }
    }

    public class IngredientesPagingModel
    {
        public List<Ingredientes> Ingredientess { get; set; }
        public int RowCount { get; set; }
    }
}
