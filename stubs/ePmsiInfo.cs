// Stand-in for the outside library Quatevia.ePmsiInfo. What the e-PMSI platform reports on the
// last transmission is read from the platform stand-in folder (EpmsiURL of the saved ePOP
// configuration); the backed-up archive pair is searched in the archive folder.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using Quatevia.ePOP3;

namespace Quatevia.ePmsiInfo
{
    public class EnumParamEpmsi
    {
        public enum ChampPMSI
        {
            MCO_SSR_HAD
        }

        public enum StatutEtab
        {
            DG,
            PSY_SSR
        }
    }

    /// <summary>
    /// Établissement et période dont on demande la dernière transmission.
    /// </summary>
    public class ParamInfoPMSI
    {
        public string Finess { get; set; }

        public int Annee { get; set; }

        public int Periode { get; set; }

        public EnumParamEpmsi.ChampPMSI ChampDuPMSI { get; set; }

        public EnumParamEpmsi.StatutEtab StatutEtablissement { get; set; }
    }

    /// <summary>
    /// Informations de la plateforme sur la dernière archive transmise.
    /// </summary>
    public class GetInfoPMSI
    {
        public enum enumValeurCle
        {
            NOM_ARCHIVE
        }

        private ParamInfoPMSI _param;
        private Hashtable _infos;
        private string _signature;

        public GetInfoPMSI(ParamInfoPMSI param)
        {
            this._param = param;
        }

        public WebProxy ProxyParam { get; set; }

        /// <summary>
        /// NOM_ARCHIVE : la dernière archive transmise, sans « .in.zip » ; absente quand il n'y en a aucune.
        /// </summary>
        public Hashtable InfosPMSI
        {
            get
            {
                this.Charger();
                return this._infos;
            }
        }

        /// <summary>
        /// Empreinte de la dernière archive transmise, « KO » quand il n'y en a aucune.
        /// </summary>
        public string SignatureArchive
        {
            get
            {
                this.Charger();
                return this._signature;
            }
        }

        private void Charger()
        {
            if (this._infos != null)
            {
                return;
            }
            EPOPClientConfiguration configuration = new EPOPClientConfiguration();
            configuration.LoadFromFile();
            string derniere = Directory.GetFiles(configuration.EpmsiURL, string.Format("{0}.{1}.{2}.*.in.zip", this._param.Finess, this._param.Annee, this._param.Periode))
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).LastOrDefault();
            this._infos = new Hashtable();
            this._signature = "KO";
            if (derniere != null)
            {
                string nom = Path.GetFileName(derniere);
                this._infos[enumValeurCle.NOM_ARCHIVE.ToString()] = nom.Substring(0, nom.Length - ".in.zip".Length);
                this._signature = ControlIntegrite.ControlIntegrite.CalculVersion(new string[] { derniere });
            }
        }
    }

    public class EPmsiInfoException : Exception
    {
        public enum CodErreur
        {
            RepertoireArchiveNonDefini,
            AucunFichierTrouve,
            FichiersArchivesManquant,
            FichierArchiveManquant
        }

        public EPmsiInfoException(CodErreur code, string message)
            : base(message)
        {
            this.CodeErreur = code;
        }

        public CodErreur CodeErreur { get; private set; }
    }

    /// <summary>
    /// Recherche de la paire d'archives sauvegardée qui correspond à la dernière transmission.
    /// </summary>
    public class Archive
    {
        public string DossierSauvegarde { get; set; }

        public string RepertoireTmp { get; set; }

        public string[] ExtensionsFiltrees { get; set; }

        /// <summary>
        /// Retourne le chemin de la paire jusqu'au point qui précède « in.zip ».
        /// </summary>
        public string SearchBackUpFile(string finess, string annee, string periode, string signature, string nomArchive)
        {
            if (string.IsNullOrEmpty(this.DossierSauvegarde) || !Directory.Exists(this.DossierSauvegarde))
            {
                throw new EPmsiInfoException(EPmsiInfoException.CodErreur.RepertoireArchiveNonDefini, "Répertoire des archives non défini");
            }
            string[] filtres = this.ExtensionsFiltrees ?? new string[0];
            bool trouve = Directory.GetFiles(this.DossierSauvegarde, string.Format("{0}.{1}.{2}.*", finess, annee, periode))
                .Where(f => !filtres.Any(e => f.EndsWith(e)))
                .Any(f => f.EndsWith(".in.zip"));
            if (!trouve)
            {
                throw new EPmsiInfoException(EPmsiInfoException.CodErreur.AucunFichierTrouve, "Aucune archive trouvée");
            }
            string paire = Path.Combine(this.DossierSauvegarde, nomArchive + ".");
            bool entree = File.Exists(paire + "in.zip");
            bool sortie = File.Exists(paire + "out.zip");
            if (!entree && !sortie)
            {
                throw new EPmsiInfoException(EPmsiInfoException.CodErreur.FichiersArchivesManquant, "Archives manquantes : " + nomArchive);
            }
            if (!entree || !sortie || ControlIntegrite.ControlIntegrite.CalculVersion(new string[] { paire + "in.zip" }) != signature)
            {
                throw new EPmsiInfoException(EPmsiInfoException.CodErreur.FichierArchiveManquant, "Archive manquante : " + nomArchive);
            }
            return paire;
        }
    }
}
