/*
 * Global slot where the host installs the executer the list view calls.
 */
namespace Adobe.FrameMaker.FMWPFUtils
{
    public static class FMUtilsTasker
    {
        static public IFMUtilsTaskExecuter TaskExecuter { get; set; }
    }
}
