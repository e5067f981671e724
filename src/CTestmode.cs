// Automatic test runs: questions that wait for the user are answered at once.
public static class CTestmode
{
    public static bool autotest;

    public static void run_only_autotest(System.Action fn)
    {
        if (autotest)
        {
            fn();
        }
    }
}
