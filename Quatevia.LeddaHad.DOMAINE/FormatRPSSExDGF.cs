using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe contient les champs des fichiers de type RPSS specifiques pour une version du format DGF
    /// </summary>
    public class FormatRPSSExDGF
    {
        #region Member Variables - Variable Membres

        private List<Fmt> _lstFormatRPSS = new List<Fmt>();

        /// <summary>
        /// The stay number is 20 characters long here, against 9 in the OQN variant. Every other
        /// position and length matches the OQN class.
        /// </summary>
        private int posnumsejHAD = 41;
        private int taillenumsejHAD = 20;
        /// <summary>
        /// The sequence number at 105 comes after MODESORTIE at 103 and before DATEFINSEQ at 117,
        /// so the list order is not the order of the fields on the line.
        /// </summary>
        private int posnumseqsejHAD = 105;
        private int taillenumseqsejHAD = 4;
        private int posdatedeb = 85;
        private int tailledatedeb = 8;
        private int posdatefin = 95;
        private int tailledatefin = 8;
        private int posdatefinseq = 117;
        private int tailledatefinseq = 8;
        private int posmodesortie = 103;
        private int taillemodesortie = 1;

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// remplit la liste des champs du format avec la position le nom du champ et la taille
        /// </summary>
        public FormatRPSSExDGF()
        {
            // The names NUMSEJHAD and NUMSEQSEJHAD are different from the names used in the TRA
            // and RAPSS lists. Lookups in this list must use these names.
            _lstFormatRPSS.Add(new Fmt(posnumsejHAD, taillenumsejHAD, "NUMSEJHAD"));
            _lstFormatRPSS.Add(new Fmt(posnumseqsejHAD, taillenumseqsejHAD, "NUMSEQSEJHAD"));
            _lstFormatRPSS.Add(new Fmt(posdatedeb, tailledatedeb, "DATEDEB"));
            _lstFormatRPSS.Add(new Fmt(posdatefin, tailledatefin, "DATEFIN"));
            _lstFormatRPSS.Add(new Fmt(posdatefinseq, tailledatefinseq, "DATEFINSEQ"));
            _lstFormatRPSS.Add(new Fmt(posmodesortie, taillemodesortie, "MODESORTIE"));
        }

        #endregion

        #region Properties - Proprietes

        /// <summary>
        /// Unlike the TRA and RAPSS lists, this property has a setter. The list can be replaced
        /// completely, and the fields set up in the constructor are then lost.
        /// </summary>
        public List<Fmt> LstFormatRPSS
        {
            get { return _lstFormatRPSS; }
            set { _lstFormatRPSS = value; }
        }

        #endregion
    }
}
