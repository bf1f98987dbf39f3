namespace SvgConvert.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SvgConvert.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの 
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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

        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }

        public static string E_AppLink {
            get {
                return ResourceManager.GetString("E_AppLink", resourceCulture);
            }
        }

        public static string E_Convert {
            get {
                return ResourceManager.GetString("E_Convert", resourceCulture);
            }
        }

        public static string E_Empty {
            get {
                return ResourceManager.GetString("E_Empty", resourceCulture);
            }
        }

        public static string E_File {
            get {
                return ResourceManager.GetString("E_File", resourceCulture);
            }
        }

        public static string E_Folder {
            get {
                return ResourceManager.GetString("E_Folder", resourceCulture);
            }
        }

        public static string E_InvalidFolder {
            get {
                return ResourceManager.GetString("E_InvalidFolder", resourceCulture);
            }
        }

        public static string E_SvgFile {
            get {
                return ResourceManager.GetString("E_SvgFile", resourceCulture);
            }
        }

        public static string E_Wildcard {
            get {
                return ResourceManager.GetString("E_Wildcard", resourceCulture);
            }
        }

        public static string L_Aspect {
            get {
                return ResourceManager.GetString("L_Aspect", resourceCulture);
            }
        }

        public static string L_Folder {
            get {
                return ResourceManager.GetString("L_Folder", resourceCulture);
            }
        }

        public static string L_Height {
            get {
                return ResourceManager.GetString("L_Height", resourceCulture);
            }
        }

        public static string L_InnSize {
            get {
                return ResourceManager.GetString("L_InnSize", resourceCulture);
            }
        }

        public static string L_SetSize {
            get {
                return ResourceManager.GetString("L_SetSize", resourceCulture);
            }
        }

        public static string L_Size {
            get {
                return ResourceManager.GetString("L_Size", resourceCulture);
            }
        }

        public static string L_Width {
            get {
                return ResourceManager.GetString("L_Width", resourceCulture);
            }
        }

        public static string M_AddSendTo {
            get {
                return ResourceManager.GetString("M_AddSendTo", resourceCulture);
            }
        }

        public static string M_ClipCopy {
            get {
                return ResourceManager.GetString("M_ClipCopy", resourceCulture);
            }
        }

        public static string M_Continue {
            get {
                return ResourceManager.GetString("M_Continue", resourceCulture);
            }
        }

        public static string M_CopyEnd {
            get {
                return ResourceManager.GetString("M_CopyEnd", resourceCulture);
            }
        }

        public static string M_DelSendTo {
            get {
                return ResourceManager.GetString("M_DelSendTo", resourceCulture);
            }
        }

        public static string M_FileSelect {
            get {
                return ResourceManager.GetString("M_FileSelect", resourceCulture);
            }
        }

        public static string M_LogCount {
            get {
                return ResourceManager.GetString("M_LogCount", resourceCulture);
            }
        }

        public static string M_MaxSearch {
            get {
                return ResourceManager.GetString("M_MaxSearch", resourceCulture);
            }
        }

        public static string M_Search {
            get {
                return ResourceManager.GetString("M_Search", resourceCulture);
            }
        }

        public static string M_SearchStop {
            get {
                return ResourceManager.GetString("M_SearchStop", resourceCulture);
            }
        }

        public static string M_Stop {
            get {
                return ResourceManager.GetString("M_Stop", resourceCulture);
            }
        }

        public static string M_SvgOpen {
            get {
                return ResourceManager.GetString("M_SvgOpen", resourceCulture);
            }
        }

        public static string M_TextPaste {
            get {
                return ResourceManager.GetString("M_TextPaste", resourceCulture);
            }
        }

        public static string T_AppImage {
            get {
                return ResourceManager.GetString("T_AppImage", resourceCulture);
            }
        }

        public static string T_Folder {
            get {
                return ResourceManager.GetString("T_Folder", resourceCulture);
            }
        }

        public static string T_ImageType {
            get {
                return ResourceManager.GetString("T_ImageType", resourceCulture);
            }
        }

        public static string T_Quality {
            get {
                return ResourceManager.GetString("T_Quality", resourceCulture);
            }
        }

        public static string T_SvgFile {
            get {
                return ResourceManager.GetString("T_SvgFile", resourceCulture);
            }
        }
    }
}
