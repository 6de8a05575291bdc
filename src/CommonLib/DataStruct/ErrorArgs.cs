/*
 * Event arguments that carry a fixed error message text.
 */
namespace CommonLib.DataStruct
{
	using System;

	public class ErrorArgs : EventArgs
	{
		public string ErrorMessage { get; private set; }
		public ErrorArgs(string ErrorMessage) { this.ErrorMessage = ErrorMessage; }
	}
}
