using System.Drawing;

namespace TeltaTia
{
  /// <summary>
  /// Colours for the chart's colour schemes.
  /// </summary>
  public static class ColorsHelper
  {
    /// <summary>
    /// Distinct stock colours: the Linear scheme takes them in order, the Random scheme picks among them.
    /// </summary>
    public static readonly Color[] ColorsStock = new Color[] { Color.FromArgb(31, 119, 180),
                                                              Color.FromArgb(255, 127, 14),
                                                              Color.FromArgb(44, 160, 44),
                                                              Color.FromArgb(214, 39, 40),
                                                              Color.FromArgb(148, 103, 189),
                                                              Color.FromArgb(140, 86, 75),
                                                              Color.FromArgb(227, 119, 194),
                                                              Color.FromArgb(127, 127, 127),
                                                              Color.FromArgb(188, 189, 34),
                                                              Color.FromArgb(23, 190, 207),
                                                              Color.FromArgb(0, 0, 128),
                                                              Color.FromArgb(128, 0, 0)};
  }
}
