// frmQryOnLiveByHosuse names this namespace in a using and takes nothing from it.
namespace ZENTEDOR.Config
{
}
