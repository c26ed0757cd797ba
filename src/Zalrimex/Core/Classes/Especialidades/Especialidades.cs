/*
 * Entity row for a specialty name tied by nullable keys to a Profesiones record, an Estatus record
 * and a ZalrimexFile image, each beside its own navigation object, which is set separately; a
 * paging wrapper holds a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Especialidades
{
    public class Especialidades
    {
        [Key]
        public int Clave { get; set; }
        public string Especialidad { get; set; }
        public int? Profesion { get; set; }
        public Zalrimex.Core.Classes.Profesiones.Profesiones Profesion_Profesiones { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
        public int? Imagen { get; set; }
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Imagen_Zalrimex_File { get; set; }
    }

    public class EspecialidadesPagingModel
    {
        public List<Especialidades> Especialidadess { get; set; }
        public int RowCount { get; set; }
    }
}
