/*
 * Records a support request keyed by Folio: its registration date and a time kept as text, and a
 * free-text description. The registering user and the incident type are each a nullable id paired
 * with the referenced object, and nothing here keeps each pair in step. A paging model wraps a
 * list of requests with a RowCount set separately from the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Solicitud_de_Soporte
{
    public class Solicitud_de_Soporte
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha_de_Registro { get; set; }
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        public int? Tipo_de_Incidencia { get; set; }
        public Zalrimex.Core.Classes.Tipos_de_Incidencias.Tipos_de_Incidencias Tipo_de_Incidencia_Tipos_de_Incidencias { get; set; }
        public string Descripcion { get; set; }
    }

    public class Solicitud_de_SoportePagingModel
    {
        public List<Solicitud_de_Soporte> Solicitud_de_Soportes { get; set; }
        public int RowCount { get; set; }
    }
}
