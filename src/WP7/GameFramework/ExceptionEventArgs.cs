using System;
namespace MelraRel.WP7.GameFramework
{
	/// <summary>
	/// Event data for the Exception event.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		public Exception Error { get; set; }
		/// <summary>
		/// Carries the exception to handlers of the Exception event through Error.
		/// </summary>
		public ExceptionEventArgs(Exception e)
		{
			Error = e;
		}
	}
}
