using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Contratos_Empresa
{
    public class Detalle_Contratos_Empresa
    {
        [Key]
        public int Folio { get; set; }
        public int? Suscripcion { get; set; }
        public Zalrimex.Core.Classes.Planes_de_Suscripcion.Planes_de_Suscripcion Suscripcion_Planes_de_Suscripcion { get; set; }
        public int? Tipo_de_Contrato { get; set; }
        public Zalrimex.Core.Classes.Tipos_de_Contrato.Tipos_de_Contrato Tipo_de_Contrato_Tipos_de_Contrato { get; set; }
        /// <summary>
        /// The document is referenced by id rather than embedded, and a null id leaves the row with
        /// no document reference.
        /// </summary>
        public int? Documento { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Documento_Zalrimex_File { get; set; }
        public DateTime? Fecha_de_Firma_de_Contrato { get; set; }
    }

    public class Detalle_Contratos_EmpresaPagingModel
    {
        public List<Detalle_Contratos_Empresa> Detalle_Contratos_Empresas { get; set; }
        public int RowCount { get; set; }
    }
}
