/*
 * Builds a test pair of PMSI archives in a given folder from the domain's fixed-width format
 * classes. One value dictionary per sequence is laid out three times: as a RAPSS line, an RPSS
 * line and a TRA line. The RPSS lines go into the ".in.zip" archive, with an optional ehpa entry.
 * The RAPSS and TRA lines go into the ".out.zip" archive. The RPSS lines and stay numbers stay
 * readable so tests can compare them with what the program loads.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Quatevia.LeddaHad.DOMAINE;

namespace Quatevia.LeddaHad.Tests
{
    /// <summary>
    /// Paire d'archives PMSI d'un établissement de test, période 12 de 2024 : quatre séjours de
    /// deux séquences de 10 journées, le quatrième terminé en 2023. Les lignes sont placées selon
    /// les classes de format du domaine.
    /// </summary>
    internal class ArchivePmsi
    {
        internal const string Finess = "970000001";

        internal readonly List<string> Rpss = new List<string>();
        /// <summary>
        /// Stay numbers; index 0 holds stay 1.
        /// </summary>
        internal readonly string[] Sejours = new string[4];
        internal readonly string Chemin;

        /// <summary>
        /// A statut of "dgf" selects the DGF format classes and any other value selects the OQN
        /// ones. avecEhpa adds an ehpa entry to the ".in.zip" archive.
        /// </summary>
        internal ArchivePmsi(string repertoire, string statut, bool avecEhpa)
        {
            bool dgf = statut == "dgf";
            List<Fmt> formatRapss = dgf ? new FormatRAPSSExDGF().LstFormatRAPSS : new FormatRAPSSExOQN().LstFormatRAPSS;
            List<Fmt> formatRpss = dgf ? new FormatRPSSExDGF().LstFormatRPSS : new FormatRPSSExOQN().LstFormatRPSS;
            List<Fmt> formatTra = dgf ? new FormatTRAExDGF().LstFormatTRA : new FormatTRAExOQN().LstFormatTRA;
            // Width of the first RPSS field. Each stay number is "S" followed by digits
            // zero-padded to that width, so a width of 6 gives "S00001".
            int largeur = formatRpss[0].Taille;
            List<string> rapss = new List<string>();
            List<string> tra = new List<string>();
            for (int sejour = 1; sejour <= 4; sejour++)
            {
                string annee = sejour == 4 ? "2023" : "2024";
                this.Sejours[sejour - 1] = "S" + sejour.ToString().PadLeft(largeur - 1, '0');
                for (int sequence = 1; sequence <= 2; sequence++)
                {
                    // The same dictionary feeds all three format lists, so it needs a key for
                    // every field name in any of them, or Ligne throws KeyNotFoundException.
                    // DATEFINSEQ is "1001" plus the year for sequence 1 and "2001" plus the year
                    // for sequence 2, which matches DATEFIN.
                    Dictionary<string, string> valeurs = new Dictionary<string, string>
                    {
                        { "NUMSEQTIELSEJHAD", sejour.ToString("00000") }, { "NUMSEQDSSEJ", sequence.ToString("0000") },
                        { "DERSEQ", sequence == 2 ? "1" : "0" }, { "NBJSEJ", "0020" }, { "ANNEESOR", annee },
                        { "ANNEESORSOUSSEQ", annee }, { "NBJSOUSSEQ", "0010" },
                        { "NUMSEJ", this.Sejours[sejour - 1] }, { "NUMSEJHAD", this.Sejours[sejour - 1] }, { "NUMSEQSEJHAD", sequence.ToString("0000") },
                        { "DATEDEB", "0101" + annee }, { "DATEFIN", "2001" + annee }, { "DATEFINSEQ", (sequence * 10).ToString("00") + "01" + annee }, { "MODESORTIE", "8" }
                    };
                    rapss.Add(Ligne(formatRapss, valeurs));
                    this.Rpss.Add(Ligne(formatRpss, valeurs));
                    tra.Add(Ligne(formatTra, valeurs));
                }
            }
            // Common path of the pair, without a trailing dot; the two archives append ".in.zip"
            // and ".out.zip".
            this.Chemin = Path.Combine(repertoire, Finess + ".2024.12.20250115093000");
            string prefixe = Finess + ".2024.12";
            Dictionary<string, List<string>> entree = new Dictionary<string, List<string>> { { prefixe + ".rpss.txt", this.Rpss } };
            if (avecEhpa)
            {
                entree.Add(prefixe + ".ehpa.txt", new List<string> { "EHPA" });
            }
            Zip(this.Chemin + ".in.zip", entree);
            Zip(this.Chemin + ".out.zip", new Dictionary<string, List<string>> { { prefixe + ".rapss.txt", rapss }, { prefixe + ".tra", tra } });
        }

        private static string Ligne(List<Fmt> formats, Dictionary<string, string> valeurs)
        {
            // The line is as wide as the furthest field end plus five spaces; any position not
            // covered by a field stays a space.
            char[] ligne = new string(' ', formats.Max(f => f.Position + f.Taille) + 5).ToCharArray();
            foreach (Fmt format in formats)
            {
                // PadRight never shortens a value, but CopyTo copies only Taille characters, so a
                // longer value is cut: "0020" in a field of size 3 becomes "002".
                valeurs[format.Nom].PadRight(format.Taille).CopyTo(0, ligne, format.Position, format.Taille);
            }
            return new string(ligne);
        }

        private static void Zip(string fichier, Dictionary<string, List<string>> contenu)
        {
            // Create mode needs a file that does not exist yet, so each instance must be given a
            // fresh folder.
            using (ZipArchive zip = ZipFile.Open(fichier, ZipArchiveMode.Create))
            {
                foreach (KeyValuePair<string, List<string>> fichierZip in contenu)
                {
                    using (StreamWriter ecrivain = new StreamWriter(zip.CreateEntry(fichierZip.Key).Open()))
                    {
                        // Every line, the last one included, ends with CRLF.
                        fichierZip.Value.ForEach(l => ecrivain.Write(l + "\r\n"));
                    }
                }
            }
        }
    }
}
