/*
 * Opens the application's windows against a fresh folder and checks what they show and save. The
 * checks cover the main window's default status and the parameter window's handling of a missing
 * working folder and an empty backup folder. They also check the report window's RPSS list path.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using LEDDA_HAD;
using Quatevia.Outils.ParamRep;
using Xunit;

namespace Quatevia.LeddaHad.Tests
{
    public class FenetresTests
    {
        private readonly string _repertoire = Environnement.NouveauRepertoire();

        /// <summary>
        /// Searches child controls at any depth; the [0] index throws when no control has that
        /// name.
        /// </summary>
        private static string Texte(Form fenetre, string controle)
        {
            return fenetre.Controls.Find(controle, true)[0].Text;
        }

        [Fact]
        public void FenetrePrincipaleSAffiche()
        {
            using (frmTraitement fenetre = new frmTraitement())
            {
                fenetre.Show();
                Assert.True(fenetre.Visible);
                Assert.Equal("dgf", Texte(fenetre, "cboStatut"));
            }
        }

        [Fact]
        public void ParametrageCreeLeRepertoireManquantRemplaceLeVideParLeDefautEtLesEnregistre()
        {
            string travail = this._repertoire + "absent";
            // Settings.Default is one shared instance, so values set here carry over into later
            // tests in the same process.
            Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = travail;
            Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde = "";
            using (Param fenetre = new Param())
            {
                fenetre.Show();
                // The expected default is plain string concatenation, so the two app settings must
                // already carry their own separators.
                string sauvegarde = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationManager.AppSettings["REP_FICHIERS"] + ConfigurationManager.AppSettings["REP_SAUVEGARDE"];
                Assert.True(Directory.Exists(travail));
                Assert.Equal(travail, Texte(fenetre, "txtRepTravail"));
                Assert.Equal(sauvegarde, Texte(fenetre, "txtRepSauvegarde"));
                // The third saved line is empty because Settings.Save passes "" as the third
                // folder.
                Assert.Equal(new string[] { travail, sauvegarde, "" }, File.ReadAllLines(ParamRepertoire.FichierRepertoires));
            }
        }

        [Fact]
        public void RapportAfficheLaListeDesRPSS()
        {
            Directory.CreateDirectory(this._repertoire + "xml");
            File.WriteAllText(this._repertoire + "xml" + Path.DirectorySeparatorChar + "ListeRPSS.html", "<html><body>S1</body></html>");
            using (frmReportView rapport = new frmReportView())
            {
                rapport.RepertoireTravail = this._repertoire;
                rapport.Show();
                // The application's settings object is reached by reflection, by its full type
                // name.
                object parametres = typeof(frmReportView).Assembly.GetType("Quatevia.LeddaHad.Properties.Settings").GetProperty("Default").GetValue(null, null);
                Assert.Equal(this._repertoire + "xml\\ListeRPSS.html", parametres.GetType().GetProperty("FichierListeRPSS").GetValue(parametres, null));
            }
        }
    }
}
