// Stand-in for the outside ePOP client library Quatevia.ePOP3. The e-PMSI platform it reaches is
// replaced by a local folder, whose path the configuration holds in EpmsiURL; signing in takes any
// user, and no ePOP relay server is reachable here.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml.Serialization;
using Quatevia.ePOP3.Shared;
using Quatevia.Outils.ParamRep;

namespace Quatevia.ePOP3
{
    /// <summary>
    /// Configuration du client ePOP, enregistrée dans le répertoire de paramètres.
    /// </summary>
    public class EPOPClientConfiguration
    {
        #region Propriétés

        public bool DirectConnect { get; set; } = true;

        public string EpmsiURL { get; set; } = "";

        public string EpmsiUser { get; set; } = "";

        public string EpmsiPassword { get; set; } = "";

        public bool UseProxy { get; set; }

        public string ProxyHost { get; set; } = "";

        public int ProxyPort { get; set; }

        public bool UseProxyAutentification { get; set; }

        public string ProxyUser { get; set; } = "";

        public string ProxyPassword { get; set; } = "";

        public string EpopServerIP { get; set; } = "";

        public int EpopServerPort { get; set; }

        public bool EncryptTransmission { get; set; }

        /// <summary>
        /// Fichier de la configuration dans le répertoire de paramètres.
        /// </summary>
        public static string Fichier
        {
            get { return Path.Combine(ParamRepertoire.RepertoireParametre, "ePOPClient.xml"); }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Recharge la configuration enregistrée, quand il y en a une.
        /// </summary>
        public void LoadFromFile()
        {
            if (!File.Exists(Fichier))
            {
                return;
            }
            EPOPClientConfiguration lue;
            using (FileStream flux = File.OpenRead(Fichier))
            {
                lue = (EPOPClientConfiguration)new XmlSerializer(typeof(EPOPClientConfiguration)).Deserialize(flux);
            }
            foreach (PropertyInfo propriete in typeof(EPOPClientConfiguration).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                propriete.SetValue(this, propriete.GetValue(lue, null), null);
            }
        }

        public void SaveToFile()
        {
            Directory.CreateDirectory(ParamRepertoire.RepertoireParametre);
            using (FileStream flux = File.Create(Fichier))
            {
                new XmlSerializer(typeof(EPOPClientConfiguration)).Serialize(flux, this);
            }
        }

        #endregion
    }

    /// <summary>
    /// Dépôt sur la plateforme e-PMSI.
    /// </summary>
    public class Basket
    {
        public Basket(string nom)
        {
            this.Transmitter = new Transmitter();
        }

        public Transmitter Transmitter { get; private set; }

        /// <summary>
        /// Connexion directe à la plateforme.
        /// </summary>
        public void Connect(string url, string utilisateur, string motDePasse, bool useProxy, string proxyHost, int proxyPort,
            bool useProxyAutentification, string proxyUser, string proxyPassword)
        {
            this.Transmitter.Url = url;
        }

        /// <summary>
        /// Connexion par un serveur relais ePOP, dont il n'existe aucun ici.
        /// </summary>
        public void Connect(string serveur, int port, string utilisateur, string motDePasse, bool chiffrement)
        {
            this.Transmitter.Url = null;
        }
    }
}

namespace Quatevia.ePOP3.Shared
{
    /// <summary>
    /// Canal vers la plateforme.
    /// </summary>
    public class Transmitter
    {
        public string Url { get; set; }

        /// <summary>
        /// Lève une exception quand la plateforme ne répond pas.
        /// </summary>
        public void TestURL()
        {
            if (string.IsNullOrEmpty(this.Url) || !Directory.Exists(this.Url))
            {
                throw new WebException("Plateforme e-PMSI injoignable : " + this.Url);
            }
        }
    }
}

namespace Quatevia.ePOP3.Tools
{
    public static class Library
    {
        public static WebProxy CreateProxy(bool useProxy, string hote, int port, bool authentification, string utilisateur, string motDePasse)
        {
            WebProxy proxy = new WebProxy(hote, port);
            if (authentification)
            {
                proxy.Credentials = new NetworkCredential(utilisateur, motDePasse);
            }
            return proxy;
        }
    }
}

namespace Quatevia.ePOP3.UI
{
    /// <summary>
    /// Écran de la configuration ePOP : une grille de propriétés sur la configuration.
    /// </summary>
    public class ConfigurationInterface : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.PropertyGrid pgConfiguration;

        public ConfigurationInterface()
        {
            this.pgConfiguration = new System.Windows.Forms.PropertyGrid();
            this.pgConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgConfiguration.ToolbarVisible = false;
            this.Controls.Add(this.pgConfiguration);
        }

        public EPOPClientConfiguration Configuration { get; set; }

        public void ConfigurationFromFile()
        {
            this.Configuration.LoadFromFile();
        }

        public void ConfigurationToScreen()
        {
            this.pgConfiguration.SelectedObject = this.Configuration;
        }

        public void ConfigurationFromScreen()
        {
            this.Configuration = (EPOPClientConfiguration)this.pgConfiguration.SelectedObject;
        }

        public void ConfigurationToFile()
        {
            this.Configuration.SaveToFile();
        }
    }
}
