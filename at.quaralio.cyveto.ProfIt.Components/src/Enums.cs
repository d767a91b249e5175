namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// Kind of a project's output; EXE and ConsoleApplication are other names of Executable.
	/// </summary>
	public enum OutputType
	{
		Executable,
		Library,
		EXE = Executable,
		ConsoleApplication = Executable
	}

	/// <summary>
	/// What the build does with a file; Embedded is another name of EmbeddedResource.
	/// </summary>
	public enum BuildAction
	{
		Compile,
		Content,
		EmbeddedResource,
		Embedded = EmbeddedResource
	}

	/// <summary>
	/// What SolutionController.Changed reports.
	/// </summary>
	public enum Action
	{
		SolutionCreated,
		SolutionOpened,
		SolutionSaved,
		SolutionClosed,
		SolutionChanged,
		ProjectAdded,
		ParsingStopped,
		MarkingsUpdated,
		RangedColorsChanged,
		SelectionFile,
		SelectionStart,
		SelectionStop
	}
}
