/*
 * Holds a Folio-keyed entry whose only data is a Campo string, plus a paging wrapper that pairs
 * one page with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Pantalla_Gallanix
{
    public class Pantalla_Gallanix
    {
        [Key]
        public int Folio { get; set; }
        public string Campo { get; set; }
    }

    public class Pantalla_GallanixPagingModel
    {
        public List<Pantalla_Gallanix> Pantalla_Gallanixs { get; set; }
        public int RowCount { get; set; }
    }
}
