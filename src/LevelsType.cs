/// <summary>
/// Local levels are points in the loaded scene; separated levels are scenes loaded by name.
/// </summary>
public enum LevelsType {
	local,
	separated
}
