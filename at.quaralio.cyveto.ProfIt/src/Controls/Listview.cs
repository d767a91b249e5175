/*
 * Declares enums for column text alignment and for column value types.
 */
using System;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public enum TextAlign
	{
		Left = 1,
		Right = 2,
		Center = 3,
		Justify = 4
	}
  public enum ColumnType
	{
		Int,
		String,
		Percentage
	}
}
