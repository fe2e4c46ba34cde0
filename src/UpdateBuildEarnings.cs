/// <summary>
/// Delegate type for handlers taking a build id, a float timer, a flag and an integer time.
/// </summary>
public delegate void UpdateBuildEarnings(int BuildId,float timer, bool issofast, int lasttime);
