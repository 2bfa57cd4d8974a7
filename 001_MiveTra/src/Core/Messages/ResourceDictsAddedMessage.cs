/*
 * Message types sent through MessagingCenter; ResourceDictsAddedMessage carries nothing, and
 * FileLoadErrorMessage carries a failed load's exception.
 */
using System;

namespace MiveTra.Core.Messages
{
	public class ResourceDictsAddedMessage
	{
		public ResourceDictsAddedMessage()
		{
		}
	}

	public class FileLoadErrorMessage
	{
		public FileLoadErrorMessage()
		{
		}

		public Exception Error { get; set; }
	}
}
