/*
 * Declares an awaitable dialog with message, title and button label, and a non-awaited toast.
 */
using System.Threading.Tasks;

namespace Doaa.Services.General {
	public interface IDialogService {
		Task ShowDialog(string message, string title, string buttonLabel);
		void ShowToast(string message);
	}
}
