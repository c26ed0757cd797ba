/*
 * Holds a Folio-keyed dish with its registration stamp and registering Spartan_User, its name, an
 * optional image file, an optional meal-type link, a rating and preparation text, plus a paging
 * wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Platillos
{
    public class Platillos
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        public string Nombre_de_Platillo { get; set; }
        /// <summary>
        /// Imagen holds the file key and Imagen_Zalrimex_File holds the file object, and nothing in
        /// this class keeps them in step.
        /// </summary>
        public int? Imagen { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Imagen_Zalrimex_File { get; set; }
        public int? Tipo_de_comida { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_comida_platillos.Tipo_de_comida_platillos Tipo_de_comida_Tipo_de_comida_platillos { get; set; }
        /// <summary>
        /// The rating is a string, so numeric sorting or averaging needs parsing first.
        /// </summary>
        public string Calificacion { get; set; }
        public string Modo_de_Preparacion { get; set; }
    }

    public class PlatillosPagingModel
    {
        public List<Platillos> Platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
