/*
 * Entity row linking a ZalrimexFile, by nullable key and navigation object, to a Campo text, plus
 * a paging wrapper holding a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_pantalla_Gallanix
{
    public class Detalle_pantalla_Gallanix
    {
        [Key]
        public int Folio { get; set; }
        public int? Archivo { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Archivo_Zalrimex_File { get; set; }
        public string Campo { get; set; }
    }

    public class Detalle_pantalla_GallanixPagingModel
    {
        public List<Detalle_pantalla_Gallanix> Detalle_pantalla_Gallanixs { get; set; }
        public int RowCount { get; set; }
    }
}
