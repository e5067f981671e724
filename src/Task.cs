/// <summary>
/// Delegate for callbacks taking no arguments and returning nothing.
/// </summary>
public delegate void Task();
