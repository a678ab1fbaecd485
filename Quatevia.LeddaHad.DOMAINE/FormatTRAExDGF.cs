using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe contient les champs specifiques du format DGF des fichiers TRA
    /// </summary>
    public class FormatTRAExDGF
    {
        #region Member Variables - Variable Membres

        private List<Fmt> _lstFormatTRA = new List<Fmt>();

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// remplit la liste des champs du format avec la position le nom du champ et la taille
        /// </summary>
        public FormatTRAExDGF()
        {
            // In this variant the stay number takes the first 20 characters of the line, and
            // NUMSEQTIELSEJHAD follows it directly at position 20.
            _lstFormatTRA.Add(new Fmt(0, 20, "NUMSEJ"));
            _lstFormatTRA.Add(new Fmt(20, 5, "NUMSEQTIELSEJHAD"));
            _lstFormatTRA.Add(new Fmt(25, 4, "NUMSEQDSSEJ"));
            _lstFormatTRA.Add(new Fmt(61, 8, "DATEDEB"));

            _lstFormatTRA.Add(new Fmt(71, 8, "DATEFIN"));
            // The fields are not added in position order: DATEFINSEQ at 89 comes before MODESORTIE
            // at 79. Callers must look fields up by name, not by index.
            _lstFormatTRA.Add(new Fmt(89, 8, "DATEFINSEQ"));
            _lstFormatTRA.Add(new Fmt(79, 1, "MODESORTIE"));
        }

        #endregion

        #region Properties - Proprietes

        public List<Fmt> LstFormatTRA
        {
            get { return _lstFormatTRA; }
        }

        #endregion
    }
}
