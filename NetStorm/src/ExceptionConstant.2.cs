/// <summary>
/// Holds two shared constants for the error log: a size limit and a default file name.
/// </summary>
public class ExceptionConstant

{
    public const int ERR_LOG_MAX_SIZE = 100000;
    public const string DEFAULT_ERRLOG_PATH = "err.log";
}
