/*
 * Declares the handler signature that is called with the file name of a changed document.
 */
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.CodeGen;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public delegate void DocumentChangedHandler (string fileName);
}
