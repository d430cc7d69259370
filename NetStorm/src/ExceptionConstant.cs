/// <summary>
/// Holds two error-log constants: a size limit and a default file name.
/// </summary>
public class ExceptionConstant
{
    public const int ERR_LOG_MAX_SIZE = 100000;    // 100 KB
    public const string DEFAULT_ERRLOG_PATH = "err.log";
}
