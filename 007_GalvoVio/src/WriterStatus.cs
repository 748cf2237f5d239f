/// <summary>
/// States of a save: ready, saving, error or complete; Count is 4.
/// </summary>
public enum WriterStatus
{
	IsReady,
	IsSaving,
	SaveError,
	IsComplete,
	Count
}
