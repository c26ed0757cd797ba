using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Facturacion_Especialistas
{
    public class Detalle_Facturacion_Especialistas
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        public string Folio_Factura { get; set; }
        public string Periodo_Facturado { get; set; }
        public string Cantidad { get; set; }
        public int? Archivo_XML { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Archivo_XML_Zalrimex_File { get; set; }
        public int? Archivo_PDF { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Archivo_PDF_Zalrimex_File { get; set; }
        /// <summary>
        /// Estatus is a plain string here, while Detalle_Facturacion_Vendedores links an
        /// Estatus_Facturas entry by id.
        /// </summary>
        public string Estatus { get; set; }
        public DateTime? Fecha_programada_de_Pago { get; set; }
        public string Pagada { get; set; }
        public DateTime? Fecha_de_pago { get; set; }
    }

    public class Detalle_Facturacion_EspecialistasPagingModel
    {
        public List<Detalle_Facturacion_Especialistas> Detalle_Facturacion_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
