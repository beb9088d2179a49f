namespace Synoren.IM.Facebook
{
}
