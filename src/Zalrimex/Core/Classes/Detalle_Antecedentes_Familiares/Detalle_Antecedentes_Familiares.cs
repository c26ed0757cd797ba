using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Antecedentes_Familiares
{
    public class Detalle_Antecedentes_Familiares
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// A null id leaves the row without that link, and the object beside it is set separately.
        /// </summary>
        public int? Enfermedad { get; set; }
        public Zalrimex.Core.Classes.Padecimientos.Padecimientos Enfermedad_Padecimientos { get; set; }
        public int? Parentesco { get; set; }
        public Zalrimex.Core.Classes.Parentesco.Parentesco Parentesco_Parentesco { get; set; }
    }

    public class Detalle_Antecedentes_FamiliaresPagingModel
    {
        public List<Detalle_Antecedentes_Familiares> Detalle_Antecedentes_Familiaress { get; set; }
        public int RowCount { get; set; }
    }
}
