using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe contient les champs specifiques du format OQN des fichiers TRA
    /// </summary>
    public class FormatTRAExOQN
    {
        #region Member Variables - Variable Membres

        private List<Fmt> _lstFormatTRA = new List<Fmt>();

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// remplit la liste des champs du format avec la position le nom du champ et la taille
        /// </summary>
        public FormatTRAExOQN()
        {
            // The stay number here is only 9 characters long, but NUMSEQTIELSEJHAD starts at 18.
            // That leaves a gap of 9 characters that this list does not map.
            _lstFormatTRA.Add(new Fmt(0, 9, "NUMSEJ"));
            _lstFormatTRA.Add(new Fmt(18, 5, "NUMSEQTIELSEJHAD"));
            _lstFormatTRA.Add(new Fmt(28, 4, "NUMSEQDSSEJ"));
            // Each date and sequence field sits 3 places further along than in the DGF variant,
            // for example DATEDEB at 64 instead of 61.
            _lstFormatTRA.Add(new Fmt(64, 8, "DATEDEB"));

            _lstFormatTRA.Add(new Fmt(74, 8, "DATEFIN"));
            _lstFormatTRA.Add(new Fmt(92, 8, "DATEFINSEQ"));
            // As in the DGF variant, MODESORTIE comes last in the list even though it sits at 82,
            // before DATEFINSEQ at 92.
            _lstFormatTRA.Add(new Fmt(82, 1, "MODESORTIE"));
        }
        public List<Fmt> LstFormatTRA
        {
            get { return _lstFormatTRA; }
        }

        #endregion
    }
}
