using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Facturacion_Vendedores
{
    public class Detalle_Facturacion_Vendedores
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        public string Folio_Factura { get; set; }
        public string Periodo_Facturado { get; set; }
        public string Cantidad { get; set; }
        /// <summary>
        /// The XML and PDF references are each an id plus an object, and either one may be null on
        /// its own.
        /// </summary>
        public int? Archivo_XML { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Archivo_XML_Zalrimex_File { get; set; }
        public int? Archivo_PDF { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Archivo_PDF_Zalrimex_File { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus_Facturas.Estatus_Facturas Estatus_Estatus_Facturas { get; set; }
        public DateTime? Fecha_programada_de_Pago { get; set; }
        public string Pagada { get; set; }
        public DateTime? Fecha_de_Pago { get; set; }
    }

    public class Detalle_Facturacion_VendedoresPagingModel
    {
        public List<Detalle_Facturacion_Vendedores> Detalle_Facturacion_Vendedoress { get; set; }
        public int RowCount { get; set; }
    }
}
