/*
 * Carries the start position and file name of an activated list row to BlockChanged handlers; both
 * are read-only.
 */
using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public class BlockChangedArgs
	{
		private Position pos;
		private string fileName;

		public BlockChangedArgs(Position pos, string fileName)
		{
			this.pos = pos;
			this.fileName = fileName;
		}

		public string FileName
		{
			get { return fileName; }
		}

		public Position Pos
		{
			get { return pos; }
		}
	}
}
