// Stand-in for Unity's LogType: the kind of a log message.
namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Log,
        Exception
    }
}
