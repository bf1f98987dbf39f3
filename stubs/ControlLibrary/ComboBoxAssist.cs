// Stand-in for the maker's ControlLibrary, written from its callers in SvgConvert.
using System.Windows.Controls;

namespace ControlLibrary
{
    /// <summary>
    /// The editable keyword box of the search window; SvgConvert uses only what ComboBox has.
    /// </summary>
    public class ComboBoxAssist : ComboBox
    {
    }
}
