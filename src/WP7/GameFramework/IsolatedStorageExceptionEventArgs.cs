using System.IO.IsolatedStorage;
namespace MelraRel.WP7.GameFramework
{
	/// <summary>
	/// Event data for the IsolatedStorageException event.
	/// </summary>
	public class IsolatedStorageExceptionEventArgs : System.EventArgs
	{
		public IsolatedStorageException Error { get; set; }
		/// <summary>
		/// Carries the storage exception to handlers of the IsolatedStorageException event through
		/// Error.
		/// </summary>
		public IsolatedStorageExceptionEventArgs(IsolatedStorageException e)
		{
			Error = e;
		}
	}
}
