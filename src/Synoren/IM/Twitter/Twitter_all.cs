namespace Synoren.IM.Twitter
{
}
