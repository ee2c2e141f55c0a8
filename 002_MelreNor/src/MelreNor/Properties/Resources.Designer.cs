namespace MelreNor.Properties {
    using Licensing.Crypto;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelreNor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap GetBitmap01() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33562), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap02() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33596), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap03() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33632), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap04() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33648), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap05() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33664), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap06() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33708), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap07() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33724), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap08() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33744), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Icon GetIcon() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33774), resourceCulture);
            return ((System.Drawing.Icon)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap09() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33812), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap10() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33850), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap11() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33878), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap OkImage {
            get {
                object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(24760), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GetBitmap12() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33906), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetBitmap13() {
            object obj = ResourceManager.GetObject(CryptoHelper.DecryptResourceString(33930), resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetLocalLoginBitmap() {
            object obj = ResourceManager.GetObject("LocalLogin", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
