namespace Quatevia.LeddaHad {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, 
    ///   à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Message {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Message() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quatevia.LeddaHad.Message", typeof(Message).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;archive PMSI est introuvable.
        /// </summary>
        public static string ARCHIVE_INTROUVABLE {
            get {
                return ResourceManager.GetString("ARCHIVE_INTROUVABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;export du paramétrage a échoué.
        /// </summary>
        public static string EXPORT_PARAM_KO {
            get {
                return ResourceManager.GetString("EXPORT_PARAM_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramétrage a été exporté dans le fichier {0}.
        /// </summary>
        public static string EXPORT_PARAM_OK {
            get {
                return ResourceManager.GetString("EXPORT_PARAM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;import du paramétrage a échoué : le fichier choisi n&apos;est pas un export de paramétrage.
        /// </summary>
        public static string IMPORT_PARAM_KO {
            get {
                return ResourceManager.GetString("IMPORT_PARAM_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramétrage a été importé ; il sera pris en compte au prochain démarrage.
        /// </summary>
        public static string IMPORT_PARAM_OK {
            get {
                return ResourceManager.GetString("IMPORT_PARAM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de supprimer la base de données du traitement précédent.
        /// </summary>
        public static string IMPOSSIBLE_SUP_BASE {
            get {
                return ResourceManager.GetString("IMPOSSIBLE_SUP_BASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer le fichier d&apos;échange sécurisé.
        /// </summary>
        public static string IMP_CREER_FICHIER_SEC {
            get {
                return ResourceManager.GetString("IMP_CREER_FICHIER_SEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer la table RAPSS.
        /// </summary>
        public static string IMP_CREER_TABLE_RAPSS {
            get {
                return ResourceManager.GetString("IMP_CREER_TABLE_RAPSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer la table RPSS.
        /// </summary>
        public static string IMP_CREER_TABLE_RPSS {
            get {
                return ResourceManager.GetString("IMP_CREER_TABLE_RPSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de créer la table TRA.
        /// </summary>
        public static string IMP_CREER_TABLE_TRA {
            get {
                return ResourceManager.GetString("IMP_CREER_TABLE_TRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;insérer le fichier de chaînage (tra).
        /// </summary>
        public static string IMP_INSERT_FICTRA {
            get {
                return ResourceManager.GetString("IMP_INSERT_FICTRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;insérer le fichier RAPSS.
        /// </summary>
        public static string IMP_INSERT_RAPSS {
            get {
                return ResourceManager.GetString("IMP_INSERT_RAPSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;insérer le fichier RPSS.
        /// </summary>
        public static string IMP_INSERT_RPSS {
            get {
                return ResourceManager.GetString("IMP_INSERT_RPSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible d&apos;alimenter la table TRA.
        /// </summary>
        public static string IMP_INSERT_TRA {
            get {
                return ResourceManager.GetString("IMP_INSERT_TRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous n&apos;avez pas le droit d&apos;écrire dans ce répertoire.
        /// </summary>
        public static string NOT_AUTHORISATION {
            get {
                return ResourceManager.GetString("NOT_AUTHORISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le paramétrage a été enregistré. L&apos;application va se fermer ; relancez-la pour travailler avec les nouveaux répertoires.
        /// </summary>
        public static string PARAM_REP_OK {
            get {
                return ResourceManager.GetString("PARAM_REP_OK", resourceCulture);
            }
        }
    }
}
