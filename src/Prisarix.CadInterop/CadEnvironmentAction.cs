/*
 * Callback delegates that take a CadEnvironment first and then up to three extra arguments, whose
 * types are contravariant.
 */
namespace Prisarix.CadInterop;

public delegate void CadEnvironmentAction(CadEnvironment value);

public delegate void CadEnvironmentAction<in T>(CadEnvironment env, T arg);

public delegate void CadEnvironmentAction<in T1, in T2>(
    CadEnvironment env,
    T1 arg1, T2 arg2);

public delegate void CadEnvironmentAction<in T1, in T2, in T3>(
    CadEnvironment env,
    T1 arg1, T2 arg2, T3 arg3);
