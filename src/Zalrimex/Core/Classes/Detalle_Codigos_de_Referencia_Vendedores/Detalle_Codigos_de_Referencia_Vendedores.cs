using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Codigos_de_Referencia_Vendedores
{
    public class Detalle_Codigos_de_Referencia_Vendedores
    {
        [Key]
        public int Folio { get; set; }
        public string Porcentaje_de_descuento { get; set; }
        public DateTime? Fecha_inicio_vigencia { get; set; }
        public DateTime? Fecha_fin_vigencia { get; set; }
        public string Cantidad_maxima_de_referenciados { get; set; }
        public string Codigo_para_referenciados { get; set; }
        public string Autorizado { get; set; }
        public int? Usuario_que_autoriza { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_autoriza_Spartan_User { get; set; }
        /// <summary>
        /// The authorisation date is a DateTime?, while its time is a separate string, so the two
        /// are stored and set apart.
        /// </summary>
        public DateTime? Fecha_de_autorizacion { get; set; }
        public string Hora_de_autorizacion { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
    }

    public class Detalle_Codigos_de_Referencia_VendedoresPagingModel
    {
        public List<Detalle_Codigos_de_Referencia_Vendedores> Detalle_Codigos_de_Referencia_Vendedoress { get; set; }
        public int RowCount { get; set; }
    }
}
