// Stand-in for DevExpress: namespaces that the program's files name in a using and take nothing from.
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    internal class NamespacePlaceholder
    {
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    internal class NamespacePlaceholder
    {
    }
}

namespace DevExpress.XtraPrinting
{
    internal class NamespacePlaceholder
    {
    }
}

namespace DevExpress.XtraReports.Parameters
{
    internal class NamespacePlaceholder
    {
    }
}

namespace DevExpress.XtraReports.Serialization
{
    internal class NamespacePlaceholder
    {
    }
}
