using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe contient les champs specifiques du format OQN des fichiers RAPSS
    /// </summary>
    public class FormatRAPSSExOQN
    {
        #region Member Variables - Variable Membres

        private List<Fmt> _lstFormatRAPSS = new List<Fmt>();

        /// <summary>
        /// NUMSEQTIELSEJHAD is at the same position, 21, as in the DGF variant. The fields after it
        /// are all moved 7 places further along: NUMSEQDSSEJ is at 69 instead of 62, and NBJSEJ is
        /// at 55 instead of 48.
        /// </summary>
        private int posnumsequentielsejHAD = 21;
        private int taillenumsequentielsejHAD = 5;
        private int posnumseqdssejour = 69;
        private int taillenumseqdssejour = 4;
        private int posderseq = 81;
        private int taillederseq = 1;
        private int posnbjsej = 55;
        private int taillenbjsej = 4;
        private int posanneesor = 65;
        private int tailleanneesor = 4;

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// remplit la liste des champs du format avec la position le nom du champ et la taille
        /// </summary>
        public FormatRAPSSExOQN()
        {
            _lstFormatRAPSS.Add(new Fmt(posnumsequentielsejHAD, taillenumsequentielsejHAD, "NUMSEQTIELSEJHAD"));
            _lstFormatRAPSS.Add(new Fmt(posnumseqdssejour, taillenumseqdssejour, "NUMSEQDSSEJ"));
            _lstFormatRAPSS.Add(new Fmt(posderseq, taillederseq, "DERSEQ"));
            _lstFormatRAPSS.Add(new Fmt(posnbjsej, taillenbjsej, "NBJSEJ"));
            _lstFormatRAPSS.Add(new Fmt(posanneesor, tailleanneesor, "ANNEESOR"));
            // The sub-sequence fields are also 7 places further along than in the DGF variant, at
            // 127 and 135 instead of 120 and 128.
            _lstFormatRAPSS.Add(new Fmt(127, 4, "ANNEESORSOUSSEQ"));
            _lstFormatRAPSS.Add(new Fmt(135, 4, "NBJSOUSSEQ"));
        }

        #endregion

        #region Properties - Proprietes

        /// <summary>
        /// The list is exposed as a reference. Adding or removing a field changes the layout for
        /// this instance.
        /// </summary>
        public List<Fmt> LstFormatRAPSS
        {
            get { return _lstFormatRAPSS; }
        }

        #endregion
    }
}
