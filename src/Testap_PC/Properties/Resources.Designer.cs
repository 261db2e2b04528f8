namespace Testap_PC.Properties
{
    /// <summary>
    ///   一個強型別資原類別，用於查詢當地語系化的字串等等。
    /// </summary>
    // 此類別是自動利用 StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具來建立。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (利用 Visual Studio 的 /str 選項)，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   傳回此類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Testap_PC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用這個強型別資源類別，為所有資源查閱
        ///   覆寫目前執行緒的 Thread.CurrentUICulture 屬性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg {
            get {
                object obj = ResourceManager.GetObject("_01_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_care {
            get {
                object obj = ResourceManager.GetObject("_01_bg_care", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_ciw {
            get {
                object obj = ResourceManager.GetObject("_01_bg_ciw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_ciw_cn {
            get {
                object obj = ResourceManager.GetObject("_01_bg_ciw_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_glad_cn {
            get {
                object obj = ResourceManager.GetObject("_01_bg_glad_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_glad_tw {
            get {
                object obj = ResourceManager.GetObject("_01_bg_glad_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_gs1 {
            get {
                object obj = ResourceManager.GetObject("_01_bg_gs1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bg_itm {
            get {
                object obj = ResourceManager.GetObject("_01_bg_itm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close_care {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close_care", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close_ciw {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close_ciw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close_glad_cn {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close_glad_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close_glad_tw {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close_glad_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close_gs1 {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close_gs1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _01_bt_close_itm {
            get {
                object obj = ResourceManager.GetObject("_01_bt_close_itm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg {
            get {
                object obj = ResourceManager.GetObject("_02_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_care {
            get {
                object obj = ResourceManager.GetObject("_02_bg_care", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_ciw {
            get {
                object obj = ResourceManager.GetObject("_02_bg_ciw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_ciw_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bg_ciw_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_glad_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bg_glad_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_glad_tw {
            get {
                object obj = ResourceManager.GetObject("_02_bg_glad_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_gs1 {
            get {
                object obj = ResourceManager.GetObject("_02_bg_gs1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bg_itm {
            get {
                object obj = ResourceManager.GetObject("_02_bg_itm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_CCRule {
            get {
                object obj = ResourceManager.GetObject("_02_bt_CCRule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_CCRule_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bt_CCRule_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_CCRule_hover {
            get {
                object obj = ResourceManager.GetObject("_02_bt_CCRule_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_CCRule_hover_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bt_CCRule_hover_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_CCRule_hover1 {
            get {
                object obj = ResourceManager.GetObject("_02_bt_CCRule_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_CCRule1 {
            get {
                object obj = ResourceManager.GetObject("_02_bt_CCRule1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_Enter_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bt_Enter_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_Enter_hover_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bt_Enter_hover_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_testRule {
            get {
                object obj = ResourceManager.GetObject("_02_bt_testRule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_testRule_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bt_testRule_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_testRule_hover {
            get {
                object obj = ResourceManager.GetObject("_02_bt_testRule_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_testRule_hover_cn {
            get {
                object obj = ResourceManager.GetObject("_02_bt_testRule_hover_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_testRule_hover1 {
            get {
                object obj = ResourceManager.GetObject("_02_bt_testRule_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _02_bt_testRule1 {
            get {
                object obj = ResourceManager.GetObject("_02_bt_testRule1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg {
            get {
                object obj = ResourceManager.GetObject("_03_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_care {
            get {
                object obj = ResourceManager.GetObject("_03_bg_care", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_ciw {
            get {
                object obj = ResourceManager.GetObject("_03_bg_ciw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_ciw_cn {
            get {
                object obj = ResourceManager.GetObject("_03_bg_ciw_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_glad_cn {
            get {
                object obj = ResourceManager.GetObject("_03_bg_glad_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_glad_tw {
            get {
                object obj = ResourceManager.GetObject("_03_bg_glad_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_itm {
            get {
                object obj = ResourceManager.GetObject("_03_bg_itm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bg_sydedex {
            get {
                object obj = ResourceManager.GetObject("_03_bg_sydedex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_agree {
            get {
                object obj = ResourceManager.GetObject("_03_bt_agree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_agree_cn {
            get {
                object obj = ResourceManager.GetObject("_03_bt_agree_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_agree_hover {
            get {
                object obj = ResourceManager.GetObject("_03_bt_agree_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_agree_hover_cn {
            get {
                object obj = ResourceManager.GetObject("_03_bt_agree_hover_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_agree_hover1 {
            get {
                object obj = ResourceManager.GetObject("_03_bt_agree_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_agree1 {
            get {
                object obj = ResourceManager.GetObject("_03_bt_agree1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_close {
            get {
                object obj = ResourceManager.GetObject("_03_bt_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_login {
            get {
                object obj = ResourceManager.GetObject("_03_bt_login", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_login_hover {
            get {
                object obj = ResourceManager.GetObject("_03_bt_login_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_login_hover1 {
            get {
                object obj = ResourceManager.GetObject("_03_bt_login_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_bt_login1 {
            get {
                object obj = ResourceManager.GetObject("_03_bt_login1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_login_cn {
            get {
                object obj = ResourceManager.GetObject("_03_login_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _03_login_hover_cn {
            get {
                object obj = ResourceManager.GetObject("_03_login_hover_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg {
            get {
                object obj = ResourceManager.GetObject("_04_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg_care {
            get {
                object obj = ResourceManager.GetObject("_04_bg_care", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg_ciw {
            get {
                object obj = ResourceManager.GetObject("_04_bg_ciw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg_ciw_cn {
            get {
                object obj = ResourceManager.GetObject("_04_bg_ciw_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg_glad_cn {
            get {
                object obj = ResourceManager.GetObject("_04_bg_glad_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg_glad_tw {
            get {
                object obj = ResourceManager.GetObject("_04_bg_glad_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bg_itm {
            get {
                object obj = ResourceManager.GetObject("_04_bg_itm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bt_cancel {
            get {
                object obj = ResourceManager.GetObject("_04_bt_cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bt_cancel_cn {
            get {
                object obj = ResourceManager.GetObject("_04_bt_cancel_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bt_cancel_hover {
            get {
                object obj = ResourceManager.GetObject("_04_bt_cancel_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bt_cancel_hover_cn {
            get {
                object obj = ResourceManager.GetObject("_04_bt_cancel_hover_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bt_cancel_hover1 {
            get {
                object obj = ResourceManager.GetObject("_04_bt_cancel_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _04_bt_cancel1 {
            get {
                object obj = ResourceManager.GetObject("_04_bt_cancel1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_CARE_Watilogo {
            get {
                object obj = ResourceManager.GetObject("_07_CARE_Watilogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_CIW_Watilogo {
            get {
                object obj = ResourceManager.GetObject("_07_CIW_Watilogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_CIW_Watilogo_cn {
            get {
                object obj = ResourceManager.GetObject("_07_CIW_Watilogo_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_GLAD_Watilogo_cn {
            get {
                object obj = ResourceManager.GetObject("_07_GLAD_Watilogo_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_GLAD_Watilogo_tw {
            get {
                object obj = ResourceManager.GetObject("_07_GLAD_Watilogo_tw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_GS1_Watilogo {
            get {
                object obj = ResourceManager.GetObject("_07_GS1_Watilogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_ITM_Watilogo {
            get {
                object obj = ResourceManager.GetObject("_07_ITM_Watilogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _07_SYDEDEX_Watilogo {
            get {
                object obj = ResourceManager.GetObject("_07_SYDEDEX_Watilogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_Enter {
            get {
                object obj = ResourceManager.GetObject("_08_bt_Enter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_Enter_hover {
            get {
                object obj = ResourceManager.GetObject("_08_bt_Enter_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_Enter_hover1 {
            get {
                object obj = ResourceManager.GetObject("_08_bt_Enter_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_Enter1 {
            get {
                object obj = ResourceManager.GetObject("_08_bt_Enter1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_next {
            get {
                object obj = ResourceManager.GetObject("_08_bt_next", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_next_hover {
            get {
                object obj = ResourceManager.GetObject("_08_bt_next_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_next_hover1 {
            get {
                object obj = ResourceManager.GetObject("_08_bt_next_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_next1 {
            get {
                object obj = ResourceManager.GetObject("_08_bt_next1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_pre {
            get {
                object obj = ResourceManager.GetObject("_08_bt_pre", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_pre_hover {
            get {
                object obj = ResourceManager.GetObject("_08_bt_pre_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_pre_hover1 {
            get {
                object obj = ResourceManager.GetObject("_08_bt_pre_hover1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap _08_bt_pre1 {
            get {
                object obj = ResourceManager.GetObject("_08_bt_pre1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap banner_loading {
            get {
                object obj = ResourceManager.GetObject("banner_loading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap banner_loading_care {
            get {
                object obj = ResourceManager.GetObject("banner_loading_care", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap banner_loading_ciw {
            get {
                object obj = ResourceManager.GetObject("banner_loading_ciw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap banner_loading_glad_cn {
            get {
                object obj = ResourceManager.GetObject("banner_loading_glad_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap banner_loading_gs1 {
            get {
                object obj = ResourceManager.GetObject("banner_loading_gs1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類型 System.Drawing.Bitmap 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Bitmap banner_loading_itm {
            get {
                object obj = ResourceManager.GetObject("banner_loading_itm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 (圖示) 的型別 System.Drawing.Icon 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon CARE_Taiwan_ICON {
            get {
                object obj = ResourceManager.GetObject("CARE_Taiwan_ICON", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 (圖示) 的型別 System.Drawing.Icon 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon CIW_System_ICON {
            get {
                object obj = ResourceManager.GetObject("CIW_System_ICON", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 (圖示) 的型別 System.Drawing.Icon 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon GLAD_icon {
            get {
                object obj = ResourceManager.GetObject("GLAD_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 (圖示) 的型別 System.Drawing.Icon 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon GS1_icon {
            get {
                object obj = ResourceManager.GetObject("GS1_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢類似 (圖示) 的型別 System.Drawing.Icon 的當地語系化資源。
        /// </summary>
        internal static System.Drawing.Icon ITM_logo {
            get {
                object obj = ResourceManager.GetObject("ITM_logo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_CARE {
            get {
                return ResourceManager.GetString("MustRead_CARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_CIW_CN {
            get {
                return ResourceManager.GetString("MustRead_CIW_CN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_CIW_TW {
            get {
                return ResourceManager.GetString("MustRead_CIW_TW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_GLAD_CN {
            get {
                return ResourceManager.GetString("MustRead_GLAD_CN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_GLAD_TW {
            get {
                return ResourceManager.GetString("MustRead_GLAD_TW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_GS1_TW {
            get {
                return ResourceManager.GetString("MustRead_GS1_TW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string MustRead_ITM {
            get {
                return ResourceManager.GetString("MustRead_ITM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_CARE {
            get {
                return ResourceManager.GetString("Rules_CARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_CIW_CN {
            get {
                return ResourceManager.GetString("Rules_CIW_CN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_CIW_TW {
            get {
                return ResourceManager.GetString("Rules_CIW_TW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_GLAD_CN {
            get {
                return ResourceManager.GetString("Rules_GLAD_CN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_GLAD_TW {
            get {
                return ResourceManager.GetString("Rules_GLAD_TW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_GS1_TW {
            get {
                return ResourceManager.GetString("Rules_GS1_TW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢當地語系化的字串。
        /// </summary>
        internal static string Rules_ITM {
            get {
                return ResourceManager.GetString("Rules_ITM", resourceCulture);
            }
        }
    }
}
