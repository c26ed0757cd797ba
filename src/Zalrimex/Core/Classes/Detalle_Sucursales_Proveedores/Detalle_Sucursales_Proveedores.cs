/*
 * Entity row holding a Tipo_de_Sucursal key with its object, plus email, phone and address fields,
 * all stored as strings; a paging wrapper holds a list of rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Sucursales_Proveedores
{
    public class Detalle_Sucursales_Proveedores
    {
        [Key]
        public int Folio { get; set; }
        public int? Tipo_de_Sucursal { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Sucursal.Tipo_de_Sucursal Tipo_de_Sucursal_Tipo_de_Sucursal { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Calle { get; set; }
        /// <summary>
        /// Exterior and interior numbers are strings, so values with letters or leading zeros keep
        /// their exact form.
        /// </summary>
        public string Numero_exterior { get; set; }
        public string Numero_interior { get; set; }
        public string Colonia { get; set; }
        public string C_P_ { get; set; }
        public string Ciudad { get; set; }
        public string Estado { get; set; }
        public string Pais { get; set; }
    }

    public class Detalle_Sucursales_ProveedoresPagingModel
    {
        public List<Detalle_Sucursales_Proveedores> Detalle_Sucursales_Proveedoress { get; set; }
        public int RowCount { get; set; }
    }
}
