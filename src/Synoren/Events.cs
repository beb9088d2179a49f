/*
 * Delegate signatures for messaging events pass the sender plus buddy, group, message or log
 * strings. The offline-message pair differs only in the received time, which is DateTime in one
 * and String in the Ex form. The add-request handlers take accept by ref, so the code raising the
 * event sees a handler's assignment.
 */
using System;

namespace Synoren
{
  public delegate void OnErrorEventHandler(Object sender, String errorMessage);

  public delegate void OnMessageEventHandler(Object sender, String buddy, String message);

  public delegate void OnOfflineMessageEventHandler(Object sender, String buddy, String message, DateTime receivedDateTime);

  public delegate void OnOfflineMessageEventHandlerEx(Object sender, String buddy, String message, String receivedDateTime);

  public delegate void OnBuddyEventHandle(Object sender, String buddy);

  public delegate void OnGroupEventHandle(Object sender, String group);

  public delegate void OnLogEventHandler(Object sender, String log);

  public delegate void OnBuddyAddYouRequestEventHandler(Object sender, String buddy, ref Boolean accept);

  public delegate void OnBuddyAddYouRequestYahooEventHandler(Object sender, String buddy, String requestMessage, ref Boolean accept);
}
