/*
 * Skype add-request delegate whose ref action lets a handler choose deny, ignore or accept.
 */
namespace Synoren.IM.Skype {
	public delegate void OnBuddyAddYouRequestSkypeEventHandler(object sender, string buddy, string requestMessage, ref SkypeBuddyAddYouRequestAction action);

	public enum SkypeBuddyAddYouRequestAction
	{
		Deny=0,
		Ignore=1,
		Accept=2,
	}

	
}
