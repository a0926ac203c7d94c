//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx: the SQL scripts that build a new database
// (SQL_DDL, SQL_DML at database_version 5.3) and the patch scripts named by the upgrade chain.
//------------------------------------------------------------------------------

namespace DiverOffice.DB.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DiverOffice.DB.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string SQL_DDL {
            get {
                return ResourceManager.GetString("SQL_DDL", resourceCulture);
            }
        }

        internal static string SQL_DML {
            get {
                return ResourceManager.GetString("SQL_DML", resourceCulture);
            }
        }

        internal static string SQL_DDL_DHO {
            get {
                return ResourceManager.GetString("SQL_DDL_DHO", resourceCulture);
            }
        }

        internal static string SQL_Patch2_0 {
            get {
                return ResourceManager.GetString("SQL_Patch2_0", resourceCulture);
            }
        }

        internal static string SQL_Patch2_0_5 {
            get {
                return ResourceManager.GetString("SQL_Patch2_0_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH_2_1 {
            get {
                return ResourceManager.GetString("SQL_PATCH_2_1", resourceCulture);
            }
        }

        internal static string SQL_PATCH_2_1_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH_2_1_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_0 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_0", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_0_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_0_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_1 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_1", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_1_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_1_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_2 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_2", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_2_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_2_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_3 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_3", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_3_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_3_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_4 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_4", resourceCulture);
            }
        }

        internal static string SQL_PATCH3_4_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH3_4_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH4_0 {
            get {
                return ResourceManager.GetString("SQL_PATCH4_0", resourceCulture);
            }
        }

        internal static string SQL_PATCH4_0_5 {
            get {
                return ResourceManager.GetString("SQL_PATCH4_0_5", resourceCulture);
            }
        }

        internal static string SQL_PATCH4_1 {
            get {
                return ResourceManager.GetString("SQL_PATCH4_1", resourceCulture);
            }
        }

        internal static string SQL_PATCH4_2 {
            get {
                return ResourceManager.GetString("SQL_PATCH4_2", resourceCulture);
            }
        }

        internal static string SQL_PATCH4_3 {
            get {
                return ResourceManager.GetString("SQL_PATCH4_3", resourceCulture);
            }
        }

        internal static string SQL_PATCH5_0 {
            get {
                return ResourceManager.GetString("SQL_PATCH5_0", resourceCulture);
            }
        }

        internal static string SQL_PATCH5_1 {
            get {
                return ResourceManager.GetString("SQL_PATCH5_1", resourceCulture);
            }
        }

        internal static string SQL_PATCH5_2 {
            get {
                return ResourceManager.GetString("SQL_PATCH5_2", resourceCulture);
            }
        }

        internal static string SQL_PATCH5_3 {
            get {
                return ResourceManager.GetString("SQL_PATCH5_3", resourceCulture);
            }
        }
    }
}
