/*
 * Holds a Folio-keyed difficulty label with an optional image, referenced both as a nullable
 * ZalrimexFile key and as the file object, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Nivel_de_dificultad
{
    public class Nivel_de_dificultad
    {
        [Key]
        public int Folio { get; set; }
        public string Dificultad { get; set; }
        public int? Imagen { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Imagen_Zalrimex_File { get; set; }
    }

    public class Nivel_de_dificultadPagingModel
    {
        public List<Nivel_de_dificultad> Nivel_de_dificultads { get; set; }
        public int RowCount { get; set; }
    }
}
