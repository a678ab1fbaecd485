/*
 * Runs TraitementRPSS end to end against PMSI archives built on disk. The constructor lays out
 * archives, work and backup folders under one directory, names a platform folder, and saves an
 * EPOP client configuration whose EpmsiURL points at that folder. Transmettre builds an archive
 * and copies its .in.zip to the platform, and Traitement builds the processing object. The tests
 * then check the draw counts, the control file lines, the exchange zip entries, the range of
 * StrongRandomNumber.Between, Archiveold state across archives, and the failure messages raised as
 * prerequisites are added one by one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Quatevia.ePOP3;
using Quatevia.LeddaHad.Common;
using Quatevia.LeddaHad.SERVICE;
using Xunit;

namespace Quatevia.LeddaHad.Tests
{
    public class TraitementRPSSTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test runs under its own directory,
        /// and every other path below is built from it.
        /// </summary>
        private readonly string _repertoire = Environnement.NouveauRepertoire();
        private readonly string _plateforme, _archives, _travail, _sauvegarde;

        public TraitementRPSSTests()
        {
            // The platform folder is only named here, not created, so a missing platform is the
            // first failure EchecsLevesAvecLeurMessage can observe.
            this._plateforme = this._repertoire + "plateforme";
            this._archives = Directory.CreateDirectory(this._repertoire + "archives").FullName;
            // The work and backup paths end with a separator because the tests append file names
            // to them by plain concatenation.
            this._travail = Directory.CreateDirectory(this._repertoire + "travail").FullName + Path.DirectorySeparatorChar;
            this._sauvegarde = Directory.CreateDirectory(this._repertoire + "sauvegarde").FullName + Path.DirectorySeparatorChar;
            new EPOPClientConfiguration { EpmsiURL = this._plateforme }.SaveToFile();
        }

        /// <summary>
        /// Le traitement tel que la fenêtre principale le prépare.
        /// </summary>
        private TraitementRPSS Traitement(string statut, string periode)
        {
            // Annee and AnneeSor are both 2024, so with period "12" the extracted files are named
            // Finess.2024.12.
            return new TraitementRPSS
            {
                Nofiness = ArchivePmsi.Finess, Annee = "2024", AnneeSor = "2024", Periode = periode, StatutEtablissement = statut,
                RepertoireArchivePaprica = this._archives, RepertoireTravail = this._travail, Emplacementsauvegarde = this._sauvegarde
            };
        }

        /// <summary>
        /// The copy overwrites any earlier transmission, so the platform holds the latest .in.zip
        /// of each name.
        /// </summary>
        private ArchivePmsi Transmettre(string repertoire, string statut, bool avecEhpa)
        {
            ArchivePmsi archive = new ArchivePmsi(repertoire, statut, avecEhpa);
            Directory.CreateDirectory(this._plateforme);
            File.Copy(archive.Chemin + ".in.zip", Path.Combine(this._plateforme, Path.GetFileName(archive.Chemin) + ".in.zip"), true);
            return archive;
        }

        [Theory]
        [InlineData("dgf", true)]
        [InlineData("oqn", false)]
        public void TirageEcritLeFichierDeControleEtLeFichierDEchange(string statut, bool avecEhpa)
        {
            ArchivePmsi archive = this.Transmettre(this._archives, statut, avecEhpa);
            TraitementRPSS traitement = this.Traitement(statut, "12");
            // With 30 %, a single 20-day stay already reaches the target, so exactly one stay is
            // drawn, whichever it is.
            traitement.Traitement(30);

            // Trois candidats de 20 journées en 2024 : le premier séjour tiré atteint 30 % de 60.
            Assert.Equal(1, traitement.Nbsejour);
            // The drawn stay yields two sequences, matching the two RPSS lines at 2 * tire and 2 *
            // tire + 1 in the archive.
            Assert.Equal(2, traitement.Nbsequence);
            int tire = Array.IndexOf(archive.Sejours, Assert.Single(traitement.Dslistrpss.RPSS.Rows.Cast<ListeRPSS.RPSSRow>()).NumRPSS);
            Assert.InRange(tire, 0, 2);

            // The expected control file starts with a header of period, year and the CalculVersion
            // of both extracted files. Then comes one line per sequence, numbered on four digits,
            // followed by a fixed header and the RPSS line.
            string controle = this._travail + ConfigurationManager.AppSettings["NOM_FIC_CTL"];
            string extrait = this._travail + ConfigurationManager.AppSettings["REP_FICHIERS"] + ArchivePmsi.Finess + ".2024.12";
            string debut = "|" + ArchivePmsi.Finess + "|0|Sélection aléatoire de séjours|1|1|01|12|";
            Assert.Equal(new string[]
            {
                "122024" + Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(new string[] { extrait + ".rpss.txt", extrait + ".rapss.txt" }),
                "0001" + debut + archive.Rpss[2 * tire],
                "0002" + debut + archive.Rpss[2 * tire + 1]
            }, File.ReadAllLines(controle));

            using (ZipArchive echange = ZipFile.OpenRead(this._sauvegarde + ConfigurationManager.AppSettings["FICHIER_SEC"]))
            {
                // The zip must hold exactly two entries, in this order: the control file, then an
                // EHPA file whose name depends on whether the archive had one.
                Assert.Equal(new string[] { Path.GetFileName(controle), avecEhpa ? ArchivePmsi.Finess + ".2024.12.ehpa.txt" : "conv.ehpa.txt" }, echange.Entries.Select(e => e.Name));
                Assert.Equal(File.ReadAllText(controle), new StreamReader(echange.Entries[0].Open()).ReadToEnd());
            }
        }

        [Fact]
        public void TirageDUnSeulCandidatLePrend()
        {
            ArchivePmsi archive = this.Transmettre(this._archives, "dgf", true);
            TraitementRPSS traitement = this.Traitement("dgf", "12");
            // Seul le quatrième séjour se termine en 2023.
            traitement.AnneeSor = "2023";
            // With one candidate the draw has to take it, and the control file then holds the
            // header and its two sequences, three lines in all.
            traitement.Traitement(30);

            Assert.Equal(1, traitement.Nbsejour);
            Assert.Equal(2, traitement.Nbsequence);
            Assert.Equal(archive.Sejours[3], Assert.Single(traitement.Dslistrpss.RPSS.Rows.Cast<ListeRPSS.RPSSRow>()).NumRPSS);
            Assert.Equal(3, File.ReadAllLines(this._travail + ConfigurationManager.AppSettings["NOM_FIC_CTL"]).Length);
        }

        [Fact]
        public void TirageAuSortAtteintToutLIntervalle()
        {
            // The type is looked up by name in the processing assembly and its Between method is
            // called statically with the bounds 0 and 999.
            MethodInfo entre = typeof(TraitementRPSS).Assembly.GetType("Quatevia.LeddaHad.StrongRandomNumber").GetMethod("Between");
            List<int> valeurs = ((IEnumerable<int>)entre.Invoke(null, new object[] { 0, 999 })).ToList();

            Assert.All(valeurs, v => Assert.InRange(v, 0, 999));
            // More than 256 distinct values shows that the results are not confined to what a
            // single byte can take.
            Assert.True(valeurs.Distinct().Count() > 256);
        }

        [Fact]
        public void LocalisationDUneArchiveSansTraNeGardePasCeluiDeLaPrecedente()
        {
            Archiveold localisation = new Archiveold { RepertoireTravailSignature = this._travail };
            localisation.LocaliserArchiveSign(new ArchivePmsi(this._archives, "dgf", true).Chemin + ".in.zip");
            ArchivePmsi suivante = new ArchivePmsi(this._repertoire, "oqn", false);
            using (ZipArchive sortie = ZipFile.Open(suivante.Chemin + ".out.zip", ZipArchiveMode.Update))
            {
                // Disposing the zip opened in Update mode writes the deletion, so the second
                // archive is left without a .tra entry.
                sortie.GetEntry(ArchivePmsi.Finess + ".2024.12.tra").Delete();
            }
            localisation.LocaliserArchiveSign(suivante.Chemin + ".in.zip");

            // FichierTra has to be cleared rather than keep the first archive's value.
            Assert.Null(localisation.FichierTra);
        }

        [Fact]
        public void EchecsLevesAvecLeurMessage()
        {
            TraitementRPSS traitement = this.Traitement("dgf", "12");
            // Each step adds one prerequisite, so the next call fails further along. Here the
            // platform folder does not exist yet.
            LeddaInfoException erreur = Assert.Throws<LeddaInfoException>(() => traitement.Traitement(30));
            Assert.StartsWith("Problème de connexion à la plateforme", erreur.Message);
            Assert.Equal("Import données PMSI", erreur.TitreFenetre);

            Directory.CreateDirectory(this._plateforme);
            Assert.StartsWith("Il n'y a pas de données transmises", Assert.Throws<LeddaInfoException>(() => traitement.Traitement(30)).Message);

            // The transmitted archive is built in the parent directory, not in the archives folder
            // the processing searches.
            this.Transmettre(this._repertoire, "dgf", true);
            Assert.StartsWith("Le dossier indiqué ne comporte aucune « archive PMSI »", Assert.Throws<LeddaInfoException>(() => traitement.Traitement(30)).Message);

            // The archives folder now holds an oqn archive, while the transmitted one is dgf.
            new ArchivePmsi(this._archives, "oqn", false);
            Assert.StartsWith("Le dossier indiqué ne comporte pas l' « archive PMSI » qui correspond", Assert.Throws<LeddaInfoException>(() => traitement.Traitement(30)).Message);

            // Le fichier d'échange ne peut être écrit dans un répertoire de sauvegarde absent.
            traitement.RepertoireArchivePaprica = this._repertoire;
            traitement.Emplacementsauvegarde = this._repertoire + "absent" + Path.DirectorySeparatorChar;
            Assert.Equal(Message.IMP_CREER_FICHIER_SEC, Assert.Throws<LeddaException>(() => traitement.Traitement(30)).Message);

            traitement.RepertoireArchivePaprica = "";
            Assert.StartsWith("Vous devez sélectionner le répertoire", Assert.Throws<LeddaInfoException>(() => traitement.Traitement(30)).Message);

            // Assert.Throws demands exactly Exception, not a subclass, for a new processing object
            // that asks for period "6".
            Assert.Equal("Aucune archive exploitable n'a été trouvée !", Assert.Throws<Exception>(() => this.Traitement("dgf", "6").Traitement(30)).Message);
        }
    }
}
