/*
 * Delegate for a parameterless method returning IEnumerator, the shape of a coroutine body.
 */
using System.Collections;

public delegate IEnumerator FuncNoParam();
