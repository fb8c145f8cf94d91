// CCardDLL.cs and DB/CParam_ReturnCard.cs name this namespace in a using and take nothing from it.
namespace PlayCard
{
}
