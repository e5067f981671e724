/// <summary>
/// Delegate for callbacks that take one string and return nothing.
/// </summary>
public delegate void StringParam(string param);
