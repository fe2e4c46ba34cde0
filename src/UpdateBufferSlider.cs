/// <summary>
/// Delegate type for handlers taking an index, a float timer and an integer time.
/// </summary>
public delegate void UpdateBufferSlider(int Buffindex,float timer, int lasttime);
