
namespace Synoren.IM.Skype
{
}
