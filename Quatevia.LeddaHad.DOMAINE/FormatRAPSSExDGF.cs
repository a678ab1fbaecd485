using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe contient les champs specifiques du format DGF des fichiers RAPSS
    /// </summary>
    public class FormatRAPSSExDGF
    {
        #region Member Variables - Variable Membres

        private List<Fmt> _lstFormatRAPSS = new List<Fmt>();

        /// <summary>
        /// The fields below hold the positions and lengths of the fields in this variant. Only the
        /// first four fields in the list use them; the last two use literal values.
        /// </summary>
        private int posnumsequentielsejHAD = 21;
        private int taillenumsequentielsejHAD = 5;
        private int posnumseqdssejour = 62;
        private int taillenumseqdssejour = 4;
        /// <summary>
        /// DERSEQ is one character long at position 74, right after the four characters of
        /// NUMSEQDSSEJ that start at 62 and end at 65.
        /// </summary>
        private int posderseq = 74;
        private int taillederseq = 1;
        private int posnbjsej = 48;
        private int taillenbjsej = 4;
        private int posanneesor = 58;
        private int tailleanneesor = 4;

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// remplit la liste des champs du format avec la position le nom du champ et la taille
        /// </summary>
        public FormatRAPSSExDGF()
        {
            _lstFormatRAPSS.Add(new Fmt(posnumsequentielsejHAD, taillenumsequentielsejHAD, "NUMSEQTIELSEJHAD"));
            _lstFormatRAPSS.Add(new Fmt(posnumseqdssejour, taillenumseqdssejour, "NUMSEQDSSEJ"));
            _lstFormatRAPSS.Add(new Fmt(posderseq, taillederseq, "DERSEQ"));
            _lstFormatRAPSS.Add(new Fmt(posnbjsej, taillenbjsej, "NBJSEJ"));
            _lstFormatRAPSS.Add(new Fmt(posanneesor, tailleanneesor, "ANNEESOR"));
            // The sub-sequence fields are placed further along the line. Their positions are 62
            // higher than ANNEESOR and 80 higher than NBJSEJ.
            _lstFormatRAPSS.Add(new Fmt(120, 4, "ANNEESORSOUSSEQ"));
            _lstFormatRAPSS.Add(new Fmt(128, 4, "NBJSOUSSEQ"));
        }

        #endregion

        #region Properties - Proprietes

        /// <summary>
        /// There is no setter. Callers get the same list object, so any change they make to it is
        /// seen by every other user of this instance.
        /// </summary>
        public List<Fmt> LstFormatRAPSS
        {
            get { return _lstFormatRAPSS; }
        }

        #endregion
    }
}
