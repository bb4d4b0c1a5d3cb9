// Stands in for WPF's BitmapImage, which Revit's ribbon takes for a button image: WPF is not
// under Mono.
using System;
using System.Drawing;
using System.IO;

namespace System.Windows.Media.Imaging {
  public class BitmapImage {
    internal Image m_image;

    /// <summary>
    /// Loads the image file; a missing file throws.
    /// </summary>
    public BitmapImage(Uri uriSource) {
      m_image = Image.FromStream(new MemoryStream(File.ReadAllBytes(uriSource.LocalPath)));
    }
  }
}
