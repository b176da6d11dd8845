// Stand-in for the collapsible splitter library. The program only places the splitter and
// reads its Location, so it is an ordinary WinForms Splitter.
using System.Windows.Forms;

namespace SplitterLib.Controls
{
    public class CollapsibleSplitter : Splitter
    {
    }
}
