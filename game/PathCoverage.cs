/// <summary>
/// How a world object occupies the lanes: dynamic ones sit in one lane at neutral height (full
/// dynamic at any height), static ones use their 3x3 grid.
/// </summary>
public enum PathCoverage
{
	dynamicCoverage,
	fullDynamicCoverage,
	staticCoverage
}
