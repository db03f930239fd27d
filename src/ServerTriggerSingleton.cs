/// <summary>
/// Max-CCU check that always reports the limit as not reached.
/// </summary>
public class ServerTriggerSingleton
{
    public static bool CheckMaxCcuReached()
    {
        return false;
    }
}
