/// <summary>
/// Delegate type for handlers that receive a single integer build id.
/// </summary>
public delegate void InterUpdateBuildType(int BuildId);
