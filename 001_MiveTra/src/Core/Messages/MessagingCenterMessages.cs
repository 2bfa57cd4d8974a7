/*
 * Defines one string constant whose value is its own name, CompChangedMessage.
 */
namespace MiveTra.Core.Messages
{
	public static class MessagingCenterMessages
	{
		public const string CompChangedMessage = "CompChangedMessage";
	}
}
