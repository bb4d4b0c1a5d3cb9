namespace TelbeNix.Properties {
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources {

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources() {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if(object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelbeNix.Properties.Resources", typeof(Resources).Assembly);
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

    internal static string ButtonLabel {
      get {
        return ResourceManager.GetString("ButtonLabel", resourceCulture);
      }
    }

    internal static string ButtonLibraryLabel {
      get {
        return ResourceManager.GetString("ButtonLibraryLabel", resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap LanleViaButton {
      get {
        object obj = ResourceManager.GetObject("LanleViaButton", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }

    internal static string RibbonName {
      get {
        return ResourceManager.GetString("RibbonName", resourceCulture);
      }
    }

    internal static string TabName {
      get {
        return ResourceManager.GetString("TabName", resourceCulture);
      }
    }

    internal static string URL_BimCAD_Library {
      get {
        return ResourceManager.GetString("URL_BimCAD_Library", resourceCulture);
      }
    }
  }
}
